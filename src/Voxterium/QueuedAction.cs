/// <summary>
/// Plain pair of a time value and an action kind.
/// </summary>
public sealed class QueuedAction {
	public int Time;
	public ActionKind Kind;
	public QueuedAction(int time, ActionKind kind) {
		Time = time;
		Kind = kind;
	}
}
