public sealed class QueuedAction {
	public int Priority;
	public ActionKind Kind;
	public QueuedAction(int priority, ActionKind kind) {
		Priority = priority;
		Kind = kind;
	}
}
