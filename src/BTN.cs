/*
 * Input button names; NONE takes value 0 and names no button.
 */
using UnityEngine;

public enum BTN
{
	NONE,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	A,
	B,
	X,
	Y,
	L,
	R,
	START,
	SELECT,
	PD_L_UP,
	PD_L_DOWN,
	PD_L_LEFT,
	PD_L_RIGHT,
	PD_R_UP,
	PD_R_DOWN,
	PD_R_LEFT,
	PD_R_RIGHT,
	SL,
	SR,
	ZL,
	ZR,
	DEBUG,
	DEBUG2,
	DEBUG3
}
