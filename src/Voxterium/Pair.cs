/// <summary>
/// A two-field value holder whose hash combines both fields.
/// </summary>
public struct Pair<A, B>
{
	public A First;
	public B Second;

	public Pair(A first, B second)
	{
		this.First = first;
		this.Second = second;
	}

	public override int GetHashCode()
	{
		return System.HashCode.Combine(this.First, this.Second);
	}
}
