/// <summary>
/// The court runs from -GROUND_WIDTH/2 to GROUND_WIDTH/2 in x and from -GROUND_HEIGHT/2 to
/// GROUND_HEIGHT/2 in z, with the net at z = 0.
/// </summary>
public class Consts {
	/// <summary>
	/// Vertical acceleration of the ball, m/s².
	/// </summary>
	public static readonly float ACCEL = -9.8f;
	public static readonly int GROUND_WIDTH = 8;
	public static readonly int GROUND_HEIGHT = 16;
	/// <summary>
	/// The players keep between the sidelines.
	/// </summary>
	public static readonly float PLAYER_MIN_X = -4f;
	public static readonly float PLAYER_MAX_X = 4f;
}
