/// <summary>
/// Eight compass directions clockwise from North, after None at zero.
/// </summary>
public enum Direction {
   None,
   North,
   NorthEast,
   East,
   SouthEast,
   South,
   SouthWest,
   West,
   NorthWest,
}
