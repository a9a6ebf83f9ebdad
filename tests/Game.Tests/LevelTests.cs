using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelTests
	{
		/// <summary>
		/// A 21 x 2 level with every kind of extra field, each followed by more tiles, so a reader that
		/// takes the fields in another order or count than the format falls out of step.
		/// Row 0: lanes FLOOR FLOOR EMPTY AWL FLOOR FLOOR FLOOR. Row 1: WATER MAGMA FLOOR+SAW_1 FLOOR x4,
		/// a STONE in column 6 and a FIREBALL in column 14.
		/// </summary>
		[Fact]
		public void LevelFileGivesTilesFloorCollidersCoinSpotsAndTheirSettings()
		{
			using (new GameRun())
			{
				string path = Path.GetTempPath() + "level-" + Guid.NewGuid().ToString("N");
				using (BinaryWriter w = new BinaryWriter(File.Create(path + ".bytes")))
				{
					w.Write(21); w.Write(2);
					Action<TILESTYLE, DECOSTYLE> tile = (g, d) => { w.Write((int)g); w.Write((int)d); };
					for (int row = 0; row < 2; row++)
						for (int c = 0; c < 21; c++)
						{
							if (c == 0 || c == 20) tile(c == 0 ? TILESTYLE.OUTGROUND_LEFT : TILESTYLE.OUTGROUND_RIGHT, DECOSTYLE.NORMAL);
							else if (row == 1 && c == 6) { tile(TILESTYLE.NORMAL, DECOSTYLE.STONE); w.Write(1); w.Write(false); w.Write(4); w.Write(false); w.Write(2f); w.Write(1); w.Write(2); w.Write(6); w.Write(1); w.Write(14); w.Write(1); }
							else if (row == 1 && c == 14) { tile(TILESTYLE.NORMAL, DECOSTYLE.FIREBALL); w.Write((int)FIREBALLWAY.RIGHT); w.Write(true); }
							else if (c < 7 || c > 13) tile(TILESTYLE.NORMAL, c == 6 || c == 14 ? DECOSTYLE.WALL_OUT_NORMAL : DECOSTYLE.NORMAL);
							else if (row == 0 && c == 9) tile(TILESTYLE.EMPTY, DECOSTYLE.NORMAL);
							else if (row == 0 && c == 10) { tile(TILESTYLE.AWL, DECOSTYLE.NORMAL); w.Write(false); w.Write(0.25f); w.Write(3f); }
							else if (row == 1 && c < 9) { tile(c == 7 ? TILESTYLE.WATER : TILESTYLE.MAGMA, DECOSTYLE.NORMAL); w.Write(0f); w.Write(0f); w.Write(2f); w.Write(1f); }
							else if (row == 1 && c == 9)
							{
								tile(TILESTYLE.FLOOR, DECOSTYLE.SAW_1);
								w.Write(0.5f); w.Write(0); w.Write(1);
								w.Write(2); w.Write(0f); w.Write(1.5f); w.Write(0f); w.Write(6f); w.Write(1.5f); w.Write(0f);
								w.Write(2); w.Write(1f); w.Write(1f);
								w.Write(2); w.Write(0.4f); w.Write(0.4f);
							}
							else tile(TILESTYLE.FLOOR, DECOSTYLE.NORMAL);
						}
				}
				GameObject level = MapCreator.instance.LoadMapData(Path.GetDirectoryName(path) + "/", Path.GetFileName(path));
				File.Delete(path + ".bytes");

				LineBlock block = level.GetComponent<LineBlock>();
				Assert.Equal(2, block.lineCount);
				TileInfo[] tiles = MapCreator.instance._tiles.Select(t => t.GetComponent<TileInfo>()).ToArray();
				Assert.Equal(42, tiles.Length);
				Assert.Equal("-7_0", tiles[0].name);
				Assert.Equal(TILESTYLE.OUTGROUND_RIGHT, tiles[41]._tileStyle);
				Assert.Equal(TILESTYLE.MAGMA, tiles[21 + 8]._tileStyle);

				// Floor colliders span the runs of lanes between sunken cells, as "centre x:size x".
				Func<int, string> floors = row => string.Join(" ", level.transform.GetChild(row).GetComponents<BoxCollider>().Select(b => b.center.x + ":" + b.size.x));
				Assert.Equal("0.5:2 4.5:4", floors(0));
				Assert.Equal("4:5", floors(1));

				// The coin can go on the plain floor bricks (not the sawed one) or on the awl.
				Assert.Equal(9, block.bricks.Length);
				Assert.Equal(new Vector3(3, -1.25f, 0), block.coinAble.Single().position);

				Thorn thorn = tiles[10].GetComponentInChildren<Thorn>();
				Assert.Equal(new object[] { false, 0.25f, 3f }, new object[] { thorn.randomWaitTime, thorn.waitTime, thorn.speed });
				Saw saw = tiles[21 + 9].GetComponentInChildren<Saw>();
				Assert.Equal(new Vector3(6, 1.5f, 0), saw.sawInfo.way[1]);
				Assert.Equal(0.4f, saw.sawInfo.speed[1]);
				StoneBallNew stone = tiles[21 + 6].GetComponentInChildren<StoneBallNew>();
				Assert.Equal(new[] { "-1_1", "7_1" }, stone.wayList.Select(t => t.name));
				Assert.Equal(2f, stone.waitTime);
				FireBallManager fire = tiles[21 + 14].GetComponentInChildren<FireBallManager>();
				Assert.True(fire.hard);
				Assert.Equal(FIREBALLWAY.RIGHT, fire.way);
			}
		}
	}
}
