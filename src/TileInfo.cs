/*
 * Represents one map cell with up to two child layers, ground and decoration, built from MapTileDB
 * prefabs and offset by HeightDB. ChangeGround and ChangeDecoration replace a layer and record its
 * style. SaveTileInfo writes both styles plus the extra data of components on those layers, and
 * LoadData reads those extras back, choosing what to read from the recorded styles. MapCreator
 * reads the two style ints itself, applies them, then calls LoadData, and calls LoadPostUpadte
 * once the whole grid exists.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class TIleSaveInfo
{
	/// <summary>
	/// Slot 0 is the ground style and slot 1 the decoration style; both stay -1 until read.
	/// </summary>
	public int[] tileStyle = new int[] { -1, -1 };
}

public class TileInfo : MonoBehaviour
{
	//datenbankverweis
	public MapTileDB _mapTileDB;
	public HeightDB _heightDB;

	//defines the basic Tile
	public GameObject baseLayer;

	//the child objects represent the floor and the content maybe with animations
	// art der Füllung der Plattform
	public GameObject[] _tileLayer = new GameObject[2];

	//the art of the plattform
	public TILESTYLE _tileStyle = TILESTYLE.NORMAL;

	// art des Inhaltes
	public DECOSTYLE _decoStyle = DECOSTYLE.NORMAL;

	/// <summary>
	/// Held apart from the two layers, so replacing the decoration layer leaves it in place.
	/// </summary>
	public GameObject extraWall;

	// Use this for initialization
	public void Init()
	{
		// Recreates the layer array only when null, keeping any existing entries.
		if(_tileLayer == null)
			_tileLayer = new GameObject[2];
	}

	//erstelle einen LayerContainer
	private void CheckRenderer(TILELAYER layer)
	{
		//getting the index of the layer
		int lIndex = (int) layer;

		// Creates an empty layer from baseLayer only for an empty slot, named after the layer
		// enum.
		if (this._tileLayer[lIndex] == null)
		{
			//instanciate a new object
			this._tileLayer[lIndex] = (GameObject)Instantiate(baseLayer);
			this._tileLayer[lIndex].name = layer.ToString();

			//parenting the new object
			this._tileLayer[lIndex].transform.parent = this.transform;

			this._tileLayer[lIndex].transform.localPosition = Vector3.zero;
		}
	}

	//erstellung hintergrund // ground image
	public void ChangeGround(STYLE style, TILESTYLE tileStyle, bool forceUpdate = false)
	{
		// An unchanged style is skipped unless forceUpdate is set; the loader always forces, so a
		// fresh tile rebuilds.
		if(this._tileStyle != tileStyle || forceUpdate)
		{
			if(_tileLayer[(int) TILELAYER.GROUND] != null)
				if(Application.isPlaying)
					Destroy(_tileLayer[(int) TILELAYER.GROUND]);
				else
					DestroyImmediate (_tileLayer[(int)TILELAYER.GROUND]);
			
			// NORMAL means no ground object: the old one is destroyed, nothing replaces it, and
			// NORMAL is still recorded.
			if(tileStyle != TILESTYLE.NORMAL)
			{
				_tileLayer[(int) TILELAYER.GROUND] = (GameObject) Instantiate(_mapTileDB.GetGround (style, tileStyle));
				_tileLayer[(int) TILELAYER.GROUND].transform.parent = this.transform;

				// groundDB needs an offset for every TILESTYLE value used.
				_tileLayer[(int) TILELAYER.GROUND].transform.localPosition = _heightDB.groundDB[(int) tileStyle];
			}
	
			this._tileStyle = tileStyle;
		}
	}
	
	//erstellung Dekoration // material
	public void ChangeDecoration(STYLE style, DECOSTYLE tileStyle, bool forceUpdate = false)
	{
		if(this._decoStyle != tileStyle || forceUpdate)
		{
			if(_tileLayer[(int) TILELAYER.DECORATION] != null)
				if(Application.isPlaying)
					Destroy(_tileLayer[(int) TILELAYER.DECORATION]);
				else
					DestroyImmediate (_tileLayer[(int) TILELAYER.DECORATION]);
			
			// Same rule as ground: NORMAL leaves the decoration slot without a new object.
			if(tileStyle != DECOSTYLE.NORMAL)
			{
				_tileLayer[(int) TILELAYER.DECORATION] = (GameObject) Instantiate (_mapTileDB.GetDecoration(style, tileStyle));
				_tileLayer[(int) TILELAYER.DECORATION].transform.parent = this.transform;

				_tileLayer[(int) TILELAYER.DECORATION].transform.localPosition = _heightDB.decorationDB[(int) tileStyle];
			}
		
	
			this._decoStyle = tileStyle;
		}
	}

	//erstellung aussenwandbeschreibung
	public void CreateOutSideWall(STYLE style)
	{
		if(_tileLayer[(int) TILELAYER.DECORATION] != null)
			if(Application.isPlaying)
				Destroy(_tileLayer[(int) TILELAYER.DECORATION]);
			else
				DestroyImmediate (_tileLayer[(int) TILELAYER.DECORATION]);
		
		// Replaces the decoration with the NORMAL wall one unit up and marks it WALL_OUT_NORMAL, a
		// style for which LoadPostUpadte adds a collider in columns 8 to 12.
		GameObject curWall = (GameObject) Instantiate(_mapTileDB.extraWall(style, WALL.NORMAL));
		curWall.transform.parent = this.transform;
		curWall.transform.localPosition = new Vector3(0, 1, 0);
		curWall.transform.localEulerAngles = Vector3.zero;
		
		_tileLayer[(int) TILELAYER.DECORATION] = curWall;
		_decoStyle = DECOSTYLE.WALL_OUT_NORMAL;
	}

	public void CreateOutSideWall_Extra(STYLE style)
	{
		if(extraWall != null)
			if(Application.isPlaying)
				Destroy(extraWall);
			else
				DestroyImmediate(extraWall);
		
		// Only FIREBALL or STONE decorations get the WALL_TRAIN wall, turned 180 degrees about Y,
		// so _decoStyle must already be set.
		if(_decoStyle == DECOSTYLE.FIREBALL || _decoStyle == DECOSTYLE.STONE)
			extraWall = (GameObject) Instantiate(_mapTileDB.extraWall(style, WALL.WALL_TRAIN));

        if (extraWall == null)
            return;

		extraWall.transform.parent = this.transform;
		extraWall.transform.localPosition = new Vector3(0, 1, 0);
		extraWall.transform.localEulerAngles = new Vector3(0, 180, 0);
	}

	public WallUpdater GetWallUpdater()
	{
		// Null when there is no decoration layer or it lacks a WallUpdater.
		if(_tileLayer[(int) TILELAYER.DECORATION] != null)
			return _tileLayer[(int) TILELAYER.DECORATION].GetComponent<WallUpdater>();

		return null;
	}

	//-----------------------
	//-- Save
	//--------------------
	public void SaveTileInfo(ref FileStream fs, ref BinaryWriter bw)
	{
		TIleSaveInfo tSave = new TIleSaveInfo();

		// Record order: ground int, decoration int, then at most one ground extra and one
		// decoration extra, since each style holds one value; LoadData must follow this exact
		// order.
		bw.Write((int)this._tileStyle);
		bw.Write((int) this._decoStyle);

		if(_tileStyle == TILESTYLE.MOVEFLOOR_H_STREAM)
		{
			// Moving-floor, magma and water components are taken from the ground layer root; the
			// others are searched in its children, matching LoadData.
			MoveFloorGroupPackNew moveFloor = _tileLayer[(int) TILELAYER.GROUND].GetComponent<MoveFloorGroupPackNew>();
			moveFloor.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.MOVEFLOOR_H_PINGPONG)
		{
			MoveFloorPingPongPack moveFloorPingPong = _tileLayer[(int) TILELAYER.GROUND].GetComponent<MoveFloorPingPongPack>();
			moveFloorPingPong.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.MAGMA)
		{
			Magma magmaComp = _tileLayer[(int) TILELAYER.GROUND].GetComponent<Magma>();
			magmaComp.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.WATER)
		{
			Water waterComp = _tileLayer[(int) TILELAYER.GROUND].GetComponent<Water>();
			waterComp.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.BUTTON_TO_DOOR)
		{
			DoorButton dButton = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<DoorButton>();
			dButton.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.AWL)
		{
			Thorn awlComp = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<Thorn>();
			awlComp.SaveData(ref fs, ref bw);
		}

		if(_tileStyle == TILESTYLE.BRIDGE_H_MIDDLE || _tileStyle == TILESTYLE.DOWN_FLOOR)
		{
			BrokenBridge bridgeComp = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<BrokenBridge>();
			bridgeComp.SaveData(ref fs, ref bw);
		}

		if(_decoStyle == DECOSTYLE.SAW_1 || _decoStyle == DECOSTYLE.SAW_1_REVERSE || _decoStyle == DECOSTYLE.SAW_2 || _decoStyle == DECOSTYLE.SAW_2_REVERSE || _decoStyle == DECOSTYLE.SAW_3 || _decoStyle == DECOSTYLE.SAW_3_REVERSE)
		{
			Saw sawComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<Saw>();
			sawComp.SaveData(ref fs, ref bw);
		}else if(_decoStyle == DECOSTYLE.FIREBALL)
		{
			FireBallManager fireBallComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<FireBallManager>();
			fireBallComp.SaveData(ref fs, ref bw);
		}else if(_decoStyle == DECOSTYLE.STONE)
		{
			StoneBallNew stoneComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<StoneBallNew>();
			stoneComp.SaveData(ref fs, ref bw);
		}
	}

	//-----------------------
	//-- Load
	//--------------------
	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
		// Reads no style ints; the caller reads and applies them first, so the layers and
		// components queried here exist.
		if(_tileStyle == TILESTYLE.MOVEFLOOR_H_STREAM)
		{
			MoveFloorGroupPackNew moveFloor = _tileLayer[(int) TILELAYER.GROUND].GetComponent<MoveFloorGroupPackNew>();
			moveFloor.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.MOVEFLOOR_H_PINGPONG)
		{
			MoveFloorPingPongPack moveFloorPingPong = _tileLayer[(int) TILELAYER.GROUND].GetComponent<MoveFloorPingPongPack>();
			moveFloorPingPong.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.MAGMA)
		{
			Magma magmaComp = _tileLayer[(int) TILELAYER.GROUND].GetComponent<Magma>();
			magmaComp.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.WATER)
		{
			Water waterComp = _tileLayer[(int) TILELAYER.GROUND].GetComponent<Water>();
			waterComp.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.BUTTON_TO_DOOR)
		{
			DoorButton dButton = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<DoorButton>();
			dButton.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.AWL)
		{
			Thorn awlComp = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<Thorn>();
			awlComp.LoadData(ref fs, ref br);
		}

		if(_tileStyle == TILESTYLE.BRIDGE_H_MIDDLE || _tileStyle == TILESTYLE.DOWN_FLOOR)
		{
			BrokenBridge bridgeComp = _tileLayer[(int) TILELAYER.GROUND].GetComponentInChildren<BrokenBridge>();
			bridgeComp.LoadData(ref fs, ref br);
		}


		if(_decoStyle == DECOSTYLE.SAW_1 || _decoStyle == DECOSTYLE.SAW_1_REVERSE || _decoStyle == DECOSTYLE.SAW_2 || _decoStyle == DECOSTYLE.SAW_2_REVERSE || _decoStyle == DECOSTYLE.SAW_3 || _decoStyle == DECOSTYLE.SAW_3_REVERSE)
		{
			Saw sawComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<Saw>();
			sawComp.LoadData(ref fs, ref br);
		}else if(_decoStyle == DECOSTYLE.FIREBALL)
		{
			FireBallManager fireBallComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<FireBallManager>();
			fireBallComp.LoadData(ref fs, ref br);
		}else if(_decoStyle == DECOSTYLE.STONE)
		{
			StoneBallNew stoneComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<StoneBallNew>();
			stoneComp.LoadData(ref fs, ref br);
		}
	}

	//---------
	//-- get BrickMaterial
	//---------
	public BrickMaterial GetBrickMaterial()
	{
		// Any decoration layer makes this return null. Otherwise the ground layer must exist,
		// which holds for every style the loader passes.
		if(_tileLayer[(int) TILELAYER.DECORATION] != null)
			return null;

		return _tileLayer[(int) TILELAYER.GROUND].GetComponent<BrickMaterial>();
	}

	//--------------------
	//-- LoadPostUpadte
	//--------------------
	public void LoadPostUpadte(MapCreator mapCreator, int wIndex, int hIndex)
	{
		if(_tileStyle == TILESTYLE.MOVEFLOOR_H_PINGPONG)
		{
			MoveFloorPingPongPack moveFloorPingPong = _tileLayer[(int) TILELAYER.GROUND].GetComponent<MoveFloorPingPongPack>();
			moveFloorPingPong.LoadPostUpadte(mapCreator);
		}

		if(_decoStyle == DECOSTYLE.STONE)
		{
			StoneBallNew stoneComp = _tileLayer[(int) TILELAYER.DECORATION].GetComponentInChildren<StoneBallNew>();
			stoneComp.LoadPostUpadte(mapCreator);
		}
		else if(_decoStyle == DECOSTYLE.WALL_OUT_NORMAL)
		{
			// Strictly between 7 and 13: column 10 gets a unit collider centred half a unit up,
			// while columns 7 and 13 get none.
			if((wIndex > 7 && wIndex < 13))
			{
				var boxCol = _tileLayer[(int) TILELAYER.DECORATION].AddComponent<BoxCollider>();
				
				boxCol.center = Vector3.up * 0.5f;
				boxCol.size = Vector3.one;
			}
		}
	}

	//--------------------
	//-- add outside stuff
	//--------------------
	public void UpdateOutSideDecos(STYLE style)
	{
		// Each call adds another object one unit up without removing earlier ones; an empty
		// decoration list adds nothing.
		GameObject prefab = _mapTileDB.GetOutSideDecos(style);

		if(prefab == null)
		{
			return;
		}else
		{
			GameObject obj = (GameObject) GameObject.Instantiate(prefab);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = Vector3.up;
		}
	}
}
