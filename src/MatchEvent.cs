/// <summary>
/// Something that happened in the match, queued with Match.addMatchEvent and handed to
/// Match.preHandler. Match calls addedCallBack when it is queued, then beforeHandle and
/// afterHandle around the handlers.
/// </summary>
public class MatchEvent {
	public Match match;
	public MatchBehavior sender;
	/// <summary>
	/// Free for the handlers' use while the event is handled.
	/// </summary>
	public object tag;

	public virtual void addedCallBack(Match match) {
		this.match = match;
	}

	public virtual void beforeHandle() {
	}

	public virtual void afterHandle() {
	}
}
