/*
 * Builds a map from a binary byte stream. LoadProcess reads the width and height, then makes one
 * line object per row. For each column it instantiates a tile, applies the tile's ground and
 * decoration styles, and lets the tile read its own extra data from the same reader. While
 * reading, it joins floor tiles in columns 7 to 13 into box colliders per line and collects brick
 * materials and coin platforms. After the reader closes, it adds outer decorations, gathers wall
 * updaters, spawns a coin and fills the LineBlock, then runs each tile's post-load hook once
 * _tiles is complete.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class MapCreator : MonoBehaviour
{
	#region Singleton

	public static MapCreator instance { get; private set; }

	/// <summary>
	/// The first MapCreator to wake becomes instance; any later one destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}else
		{
			Destroy(gameObject);
		}
	}

	#endregion

	//Object to drag and drop into the inspector every gameObject used by tileDB
	public MapTileDB _mapTileDB;

	//Object to drag and drop the Prefab of the Tilesand Background into the inspector
	public GameObject _baseTilePrefab;
	/// <summary>
	/// Tile prefab used while the application is playing; _baseTilePrefab is used in edit mode.
	/// </summary>
	public GameObject _baseGameTilePrefab;
	public GameObject _coinPrefab;

	public STYLE currentStyle;

	[Range(21, 21)]
	public int mapWidth = 21;
	[Range(1, 9)]
	public int mapHeight = 9;

	public TILELAYER editLayer;
	//the tilestyle of the player edited prefab
	public TILESTYLE _editTileStyle = TILESTYLE.NORMAL;

	public string _tileName;

	/// <summary>
	/// Tiles of the last load in row-major order at index w + h * width; RemoveAllTiles sets this
	/// to null.
	/// </summary>
	public GameObject[] _tiles;

	/// <summary>
	/// Root of the most recently loaded map, named after the file and parented to this transform.
	/// </summary>
	public GameObject workedObject;

	public void ApplyOutSideGround()
	{
	}

	//laden der datei

	private void LoadProcess(Stream fs, string fileName)
	{
		//Creating a binaryreader to read from the stream
		BinaryReader br = new BinaryReader(fs);

		//If the playing mode is not set then the map will be overritten by the file
		//so all previuos tilpes are removed to make sure that none is skipped.
		if(!Application.isPlaying)
			RemoveAllTiles();
		LineBlock lineComp = null;

		if(workedObject != null)
			workedObject = null;

		// Each load creates a fresh root under this creator. In play mode earlier roots remain,
		// because RemoveAllTiles runs only outside play mode.
		workedObject = new GameObject(fileName);
		workedObject.transform.parent = this.transform;
		workedObject.transform.rotation = Quaternion.identity;
		workedObject.transform.localPosition = Vector3.zero;
		workedObject.transform.localScale = Vector3.one;
		lineComp = workedObject.AddComponent<LineBlock>();

		List<BrickMaterial> rotateBricks = new List<BrickMaterial>();
		List<Transform> coinAblePlatforms = new List<Transform>();

		//Reading the datas from the binay file
		int width = br.ReadInt32();
		// Stream layout: width and height as Int32, then width * height tile records, rows outer
		// and columns inner. Each record is a ground style Int32, a decoration style Int32, and
		// whatever that tile's LoadData consumes.
		int height = br.ReadInt32();

		_tiles = new GameObject[width * height];

		mapWidth = width;
		mapHeight = height;

		lineComp.lineCount = height;

		//List for bnruteforce preinitilisation
		List<TileInfo> listTileInfo = new List<TileInfo>();

		{
			BoxCollider boxCol = null;

			for (int h = 0; h < height; h++)
			{
				// One child per row at local z = h; the row's tiles and floor colliders hang under
				// it.
				GameObject line = new GameObject();
				line.transform.parent = workedObject.transform;
				line.transform.localPosition = new Vector3(0, 0, h);
				line.name = "line_" + h;
				line.layer = 16;

				int bufferGroundCount = 0;
				int bufferMin = 0;

				for (int w = 0; w < width; w++)
				{
					TIleSaveInfo tSave = new TIleSaveInfo();
					//read out the tileinformation to instanciate
					tSave.tileStyle[0] = br.ReadInt32();
					tSave.tileStyle[1] = br.ReadInt32();

					//initialize an object with the used material
					GameObject newTile = null;
					if (Application.isPlaying)
						newTile = (GameObject)Instantiate(_baseGameTilePrefab);
					else
						newTile = (GameObject)Instantiate(_baseTilePrefab);
					//make it the child
					newTile.transform.parent = line.transform;
					//set the position
					newTile.transform.localPosition = new Vector3(w - 7f, -1.25f, 0);

					// Column 7 sits at local x 0, so column 0 of row 3 is named "-7_3".
					newTile.name = (w - 7) + "_" + h;
					//register the prefab to add to the complete gameobject
					_tiles[this.Index(w, h, width)] = newTile;
					//saving the tileinformation
					TileInfo tInfo = newTile.GetComponent<TileInfo>();

					tInfo.Init();

					listTileInfo.Add(tInfo);
					// Styles must be applied before LoadData, which decides what to read from
					// _tileStyle and _decoStyle and reads into components on the layers created
					// here.
					tInfo.ChangeGround(currentStyle, (TILESTYLE)tSave.tileStyle[0], true);
					tInfo.ChangeDecoration(currentStyle, (DECOSTYLE)tSave.tileStyle[1], true);

					//grouping the floor tiles
					if (w >= 7 && w <= 13)
					{
						//increse at every ground block
						bufferGroundCount++;

						// These styles end a solid run; the breaking tile itself is uncounted, so
						// a collider covers only the tiles before it.
						bool breaksRun = (tSave.tileStyle[0] == (int)TILESTYLE.EMPTY || tSave.tileStyle[0] == (int)TILESTYLE.DOWN_FLOOR || tSave.tileStyle[0] == (int)TILESTYLE.MOVEFLOOR_H_STREAM || tSave.tileStyle[0] == (int)TILESTYLE.MOVEFLOOR_H_PINGPONG || tSave.tileStyle[0] == (int)TILESTYLE.BRIDGE_H_MIDDLE || tSave.tileStyle[0] == (int)TILESTYLE.MAGMA || tSave.tileStyle[0] == (int)TILESTYLE.WATER);

						// Column 13 closes the row's last run. Example with columns 7 to 13 =
						// FLOOR, FLOOR, EMPTY, FLOOR x4: at w=9 the count drops from 3 to 2,
						// giving size 2 centred at 0.5 (x 0 to 1). bufferMin becomes 3, and at
						// w=13 the count 4 gives size 4 centred at 4.5 (x 3 to 6).
						if (w == 13)
						{
							if (breaksRun)
								bufferGroundCount--;

							if (bufferGroundCount != 0)
							{
								boxCol = line.AddComponent<BoxCollider>();
								boxCol.size = new Vector3(bufferGroundCount, 1, 1);
								boxCol.center = new Vector3(bufferMin + 0.5f * (bufferGroundCount - 1), -0.75f, 0f);
							}
						}
						else if (breaksRun)
						{
							if (w < 13)
								bufferGroundCount--;

							//make only colliders under 1
							if (bufferGroundCount != 0)
							{
								boxCol = line.AddComponent<BoxCollider>();
								boxCol.size = new Vector3(bufferGroundCount, 1, 1);
								boxCol.center = new Vector3(bufferMin + 0.5f * (bufferGroundCount - 1), -0.75f, 0f);
							}

							boxCol = null;
							// The next run starts at column w + 1, whose local x is (w + 1) - 7 =
							// w - 6.
							bufferMin = w - 6;
							bufferGroundCount = 0;
						}

						if (tSave.tileStyle[0] == (int)TILESTYLE.FLOOR || tSave.tileStyle[0] == (int)TILESTYLE.BRIDGE_H_MIDDLE)
						{
							// GetBrickMaterial returns null when the tile has a decoration layer,
							// so only bare floors are added.
							BrickMaterial brick = tInfo.GetBrickMaterial();

							if (brick != null)
								rotateBricks.Add(brick);
						}
						else if (tSave.tileStyle[0] == (int)TILESTYLE.AWL ||
						         tSave.tileStyle[0] == (int)TILESTYLE.TRAP_RATTRAP ||
						         tSave.tileStyle[0] == (int)TILESTYLE.TRAP_SUDDENDOWN ||
						         tSave.tileStyle[0] == (int)TILESTYLE.BUTTON_TO_DOOR ||
						         tSave.tileStyle[0] == (int)TILESTYLE.DOWN_FLOOR ||
						         tSave.tileStyle[0] == (int)TILESTYLE.RAIL ||
						         tSave.tileStyle[0] == (int)TILESTYLE.FIRERAIL_L ||
						         tSave.tileStyle[0] == (int)TILESTYLE.FIRERAIL_CENTER ||
						         tSave.tileStyle[0] == (int)TILESTYLE.FIRERAIL_R ||
						         tSave.tileStyle[0] == (int)TILESTYLE.STONERAIL_W ||
						         tSave.tileStyle[0] == (int)TILESTYLE.BRIDGE_H_FIRST ||
						         tSave.tileStyle[0] == (int)TILESTYLE.BRIDGE_H_MIDDLE ||
						         tSave.tileStyle[0] == (int)TILESTYLE.BRIDGE_H_END)
						{
							// Each listed style is not NORMAL, so its ground layer was
							// instantiated and its transform can serve as a coin spot.
							coinAblePlatforms.Add(tInfo._tileLayer[(int)TILELAYER.GROUND].transform);
						}
					}
					else if (w == 6 || w == 14)
					{
						// Wall columns 6 and 14 get their ground rebuilt unless EMPTY.
						// CreateOutSideWall_Extra reads the decoration style, so it must come
						// after ChangeDecoration.
						if (tSave.tileStyle[0] != (int)TILESTYLE.EMPTY)
							tInfo.ChangeGround(currentStyle, (TILESTYLE)tSave.tileStyle[0], true);
						tInfo.CreateOutSideWall_Extra(currentStyle);
					}

					// Coloured floors add bricks from any column, not only 7 to 13.
					if (tSave.tileStyle[0] == (int)TILESTYLE.COLORED_FLOOR || tSave.tileStyle[0] == (int)TILESTYLE.COLORED_FLOOR_DARK)
					{
						BrickMaterial brick = tInfo.GetBrickMaterial();

						if (brick != null)
							rotateBricks.Add(brick);
					}

					tInfo.LoadData(ref fs, ref br);
				}
			}
		}

		// Closing the BinaryReader also closes the MemoryStream, so all tile data must be read
		// before this point.
		br.Close();

		//instanciating the outsideDecos
		CreateOutSideDecos(width, height);

		//bereitstellung wände
		lineComp.walls = CreateOutSideWall(width, height);

		lineComp.bricks = rotateBricks.ToArray();

		//geneartion coins 
		lineComp.coinAble = coinAblePlatforms.ToArray();
		// One coin per map, parented to the root at local origin.
		lineComp.coin = ((GameObject)Instantiate(_coinPrefab)).transform;
		lineComp.coin.parent = lineComp.gameObject.transform;
		lineComp.coin.localPosition = Vector3.zero;

		// Runs only after every tile exists, so a hook given this creator finds _tiles fully
		// filled.
		LoadPostUpadte(width, height, listTileInfo);
	}

	public GameObject LoadMapData(TextAsset asset, string fileName)
	{
		Stream fs = new MemoryStream(asset.bytes);

		LoadProcess(fs, fileName);

		return workedObject;
	}
	public GameObject LoadMapData(string path, string fileName)
	{
		// path and fileName are joined directly, so path needs its trailing separator: "Maps/" +
		// "level1" gives "Maps/level1.bytes"; File.ReadAllBytes throws if it is missing.
		LoadProcess(new MemoryStream(File.ReadAllBytes(path + fileName + ".bytes")), fileName);
		return workedObject;
	}

	void LoadPostUpadte(int width, int height, List<TileInfo> listTileInfo)
	{
		for (int h = 0; h < height; h++)
		{
			for (int w = 0; w < width; w++)
			{
				// listTileInfo was filled in the same row-major order as _tiles, so Index works
				// for it too.
				TileInfo tInfo = listTileInfo[this.Index(w, h, width)];

				tInfo.LoadPostUpadte(this, w, h);
			}
		}
	}

	int Index(int widthIndex, int heightIndex, int width)
	{
		// Row-major: with width 21, w=3 and h=2 give 3 + 42 = 45.
		return widthIndex + heightIndex * width;
	}

	public void CreateOutSideGround(int width, int height)
	{
		for (int h = 0; h < height; h++)
		{
			// Columns 0 and 20 are the outermost tiles only when width is 21.
			TileInfo tInfo = _tiles[Index(0, h, width)].GetComponent<TileInfo>();

			tInfo.ChangeGround(currentStyle, TILESTYLE.OUTGROUND_LEFT, true);

			tInfo = _tiles[Index(20, h, width)].GetComponent<TileInfo>();

			tInfo.ChangeGround(currentStyle, TILESTYLE.OUTGROUND_RIGHT, true);
		}
	}

	public void CreateOutSideDecos(int width, int height)
	{
		// Marks rows whose outer column carries outside ground; these flags drive the decoration
		// runs below.
		bool[] left = new bool[height];
		bool[] right = new bool[height];
		TileInfo tInfo = null;
		//left
		for (int h = 0; h < height; h++)
		{
			tInfo = _tiles[Index(0, h, width)].GetComponent<TileInfo>();

			if (tInfo._tileStyle == TILESTYLE.OUTGROUND_LEFT)
				left[h] = true;
			//right
			tInfo = _tiles[Index(20, h, width)].GetComponent<TileInfo>();

			if (tInfo._tileStyle == TILESTYLE.OUTGROUND_RIGHT)
				right[h] = true;
		}

		//generation
		int bufferL = 0;
		int bufferR = 0;

		for (int h = 0; h < height; h++)
		{
			//left
			if (left[h])
			{
				bufferL++;

				// The int Random.Range excludes its max, so the draw is 2 or 3. Counter 1 always
				// decorates; counter 2 decorates only on a draw of 3, otherwise that row is
				// skipped and the counter restarts. Unmarked rows leave the counter unchanged.
				if (bufferL < UnityEngine.Random.Range(2, 4))
				{
					// Row parity alternates the decoration between columns 2 and 4 (16 and 18 on
					// the right).
					if (h % 2 == 0)
					{
						tInfo = _tiles[Index(2, h, width)].GetComponent<TileInfo>();
						tInfo.UpdateOutSideDecos(currentStyle);
					}
					else
					{
						tInfo = _tiles[Index(4, h, width)].GetComponent<TileInfo>();
						tInfo.UpdateOutSideDecos(currentStyle);
					}
				}
				else
					bufferL = 0;
			}

			//right
			if (right[h])
			{
				bufferR++;

				if (bufferR < UnityEngine.Random.Range(2, 4))
				{
					if (h % 2 == 0)
					{
						tInfo = _tiles[Index(16, h, width)].GetComponent<TileInfo>();
						tInfo.UpdateOutSideDecos(currentStyle);
					}
					else
					{
						tInfo = _tiles[Index(18, h, width)].GetComponent<TileInfo>();
						tInfo.UpdateOutSideDecos(currentStyle);
					}
				}
				else
					bufferR = 0;
			}
		}
	}

	public WallUpdater[] CreateOutSideWall(int width, int height)
	{
		List<WallUpdater> list = new List<WallUpdater>();

		for (int h = 0; h < height; h++)
		{
			// Only columns 6 and 14 are checked and rows without a WallUpdater are skipped, so the
			// result can be shorter than 2 * height.
			TileInfo tInfo = _tiles[Index(6, h, width)].GetComponent<TileInfo>();

			WallUpdater updater = tInfo.GetWallUpdater();

			if (updater != null)
				list.Add(updater);

			tInfo = _tiles[Index(14, h, width)].GetComponent<TileInfo>();

			updater = tInfo.GetWallUpdater();

			if (updater != null)
				list.Add(updater);
		}

		return list.ToArray();
	}

	public void RemoveAllTiles()
	{
		if (workedObject != null)
		{
			// Destroy is deferred and for play mode; edit mode requires DestroyImmediate.
			if (Application.isPlaying)
				Destroy(workedObject);
			else
				DestroyImmediate(workedObject);
		}

		// Children are copied first because DestroyImmediate detaches a child at once, which would
		// shift the transform enumeration mid-loop.
		List<GameObject> childs = new List<GameObject>();

		foreach (Transform child in this.transform)
		{
			childs.Add(child.gameObject);
		}

		for (int i = 0; i < childs.Count; i++)
		{
			if (Application.isPlaying)
				Destroy(childs[i]);
			else
				DestroyImmediate(childs[i]);
		}

		workedObject = null;
		_tiles = null;
	}

	public Transform GetTransform(int widthIndex, int heightIndex)
	{
		// Uses a fixed row width of 21, the only width mapWidth's range allows.
		return _tiles[Index(widthIndex, heightIndex, 21)].transform;
	}

	public GameObject GetStartField()
	{
		return _mapTileDB.GetStartField(currentStyle);
	}

	public GameObject GetTutorialField()
	{
		return _mapTileDB.GetTutorialField(currentStyle);
	}
}
