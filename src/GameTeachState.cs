/// <summary>
/// Lessons of the tutorial, as indices for PlayingData.getTeachState, and their states. Index 0 is
/// the serve lesson and 2 the spike lesson.
/// </summary>
public class GameTeachState {
	public static readonly int INDEX_DARG = 1;
	public static readonly int INDEX_SWITCH = 3;
	public static readonly int INDEX_SET = 4;

	public static readonly int NO_DO = 0;
	public static readonly int YES_DO = 1;
	/// <summary>
	/// The drag hint's best result, the green one.
	/// </summary>
	public static readonly int AGREE = 2;
}
