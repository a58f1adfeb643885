/// <summary>
/// Named integer codes for constraint axes, touch-control states, fall-off curves, terrain feature
/// kinds and primitive shapes, each numbered from zero.
/// </summary>
public enum ConstraintAxis {
	X = 0,
	Y = 1,
	Z = 2
}

public enum ControlState {
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6
}

public enum FallOff {
	Gauss = 0,
	Linear = 1,
	Needle = 2
}

public enum FeatureType {
	Mountains = 0,
	Hills = 1,
	Plateaus = 2
}

public enum Shape {
	Cube = 0,
	Sphere = 1
}
