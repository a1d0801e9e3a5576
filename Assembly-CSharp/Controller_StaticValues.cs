/// <summary>
/// Values shared across scenes: whether an ad may show, the scene and state the garage reports, and
/// the car's upgrade total that the garage's speed purchases keep.
/// </summary>
public class Controller_StaticValues {
	public static bool showAd;
	public static int currentLoadedScene;
	public static int currentGameState;
	public static int totalCarValue;
}
