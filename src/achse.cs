/// <summary>
/// Axis choice; the tests use its int value 0, 1 or 2 as the index of x, y or z.
/// </summary>
public enum achse { x, y, z }
