/// <summary>
/// Holds a single static paused flag shared across the game.
/// </summary>
public static class GlobalVariables {
	public static bool paused;
}
