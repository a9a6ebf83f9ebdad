using UnityEngine;


#region ENUM SET

/// <summary>
/// MAX stays last and equals the member count (27 here). Inserting a member shifts the value of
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

#endregion
