/// <summary>
/// Two enums with the same two values, FORWARD and BACK, one for wheels and one for suspensions.
/// </summary>
public enum WheelType {
	FORWARD,
	BACK
};

public enum SuspensionType {
	FORWARD,
	BACK
};
