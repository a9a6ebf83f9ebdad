using UnityEngine;


#region ENUM SET

/// <summary>
/// MAX stays last and equals the member count (30 here). Inserting a member shifts the value of
/// every member after it.
/// </summary>
public enum TILESTYLE
{
	EMPTY,
	NORMAL,
	AWL,
	TRAP_RATTRAP,
	TRAP_SUDDENDOWN,
	BUTTON_TO_DOOR,
	DOWN_FLOOR,
	RAIL,
	FIRERAIL_L,
	FIRERAIL_CENTER,
	FIRERAIL_R,
	STONERAIL_W,
	STONERAIL_H,
	STONERAIL_LB,
	STONERAIL_RB,
	STONERAIL_RT,
	STONERAIL_LT,
	MOVEFLOOR_EDGE,
	MOVEFLOOR_H_STREAM,
	MOVEFLOOR_H_PINGPONG,

	BRIDGE_H_FIRST,
	BRIDGE_H_MIDDLE,
	BRIDGE_H_END,

	MAGMA,
	WATER,

	OUTGROUND_LEFT,
	OUTGROUND_RIGHT,

	FLOOR,
	COLORED_FLOOR,
	COLORED_FLOOR_DARK,
	MAX
}

public enum TILELAYER
{
	GROUND,
	DECORATION,
}

public enum DECOSTYLE
{
	BLANK,
	// TileInfo's "no decoration": BLANK under another name, so no value moves.
	NORMAL = BLANK,
	PILLAR,
	INGLE,
	STAND_STATUE0,
	DOOR_CENTERBOTH,
	WALL_00,
	WALL_01,
	FIREBALL,
	STAND_STATUE1,
	TRAIN,

	WALL_OUT_TRAIN,
	WALL_OUT_NORMAL,


	SAW_1,
	SAW_1_REVERSE,

	SAW_2,
	SAW_2_REVERSE,

	SAW_3,
	SAW_3_REVERSE,

	STONE,

	SPINX_D,
	SPINX_L,
	SPINX_R,


	MAGMAFALL_L,
	MAGMAFALL_R,


	/// <summary>
	/// MAX equals the member count, 24. New entries added before it raise that count.
	/// </summary>
	MAX
}

public enum WALL
{
	NORMAL,
	WALL_TRAIN,
	WALL_FIREBALL,
}

public enum OUTSIDEBLOCK
{
	GROUND = 0,
	WATER
}

public enum DECORATIONBLOCK
{
	BRAZIER,
}

public enum GAMESTATE { NONE, LOADING, TITLE, PLAYGAME, WAITFORDEAD, DEAD, SHOP_CHARACTER, OPEN_BOX, OPEN_CHARACTER }

public enum DEADSTYLE { DESTROY, WATER, MAGMA, DESTROYLIKEWATER, TIMEDEAD, BURN }

public enum SFX { TRAP_10T, TRAP_SAWSTART, TRAP_TRAP, TRAP_SPEAR, TRAP_TRAIN }

public enum SFXDEAD { DEATH_NORMAL, DEATH_MAGMA, DEATH_WATER }

// These two only index SoundManager's arrays (SFXJUMP by character index).
public enum SFXJUMP { }

public enum SFXCOIN { }

// Music index: the title music is 0, and character i plays music i + 1.
public enum CHARACTER { JONES }

// Valued as character indices; PlayerDB's players array follows this order.
public enum CHARACTERID
{
	BULGURAI, DADAK, GOA, FARM, DDUCK, DDUCK2, PYONGMAN, BANANA, ACTSUK, SSGM, KAITA,
	OHWAIT, GABOON, GABOON2, RATATWOEE, MOVEFINGER, FINGER_FOOD, URACHAN, URACHANBABO, JJOK, LAMDA, POP
}

public enum FLOORWAY { RANDOM = 0, RIGHT, LEFT }

public enum FLOORSPEED { DEFAULT = 0, MOVESLOW, MOVEFAST }

public enum TRAINWAY { BEZIER = 0, RIGHT, LEFT }

public enum FIREBALLWAY { LEFT, RIGHT, DOWN, UP }

public enum BRICK { GREEN_ROAD1, GREEN_ROAD2, STREET, WATER }

public enum DECO { TREE, STONE, SIGNAL_LAMP }

#endregion
