/// <summary>
/// The game's own time scale; 0 means paused (the cockpit stays silent).
/// </summary>
public static class TimeManager {
	public static float scale = 1;
}
