/// <summary>
/// A state that StateManager updates every frame while it is current.
/// </summary>
public interface UpdatableState
{
	void update();
}
