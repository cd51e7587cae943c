/// <summary>
/// A mutable three-field struct whose hash combines all three fields; Equals stays the default
/// field-by-field ValueType comparison.
/// </summary>
public struct Triple<A, B, C>
{
    public A First;
    public B Second;
    public C Third;

    public Triple(A first, B second, C third)
    {
        First = first;
        Second = second;
        Third = third;
    }

    public override int GetHashCode()
    {
        return System.HashCode.Combine(First, Second, Third);
    }
}
