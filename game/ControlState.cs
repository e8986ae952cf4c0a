/*
 * Seven serializable control states, from awaiting touches through moving, zooming and rotating.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
