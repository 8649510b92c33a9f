/// <summary>
/// An internal class with no members, fields or behavior of its own.
/// </summary>
internal class b_bottom
{
}
