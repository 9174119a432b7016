/// <summary>
/// An inclusive range of whole numbers.
/// </summary>
public struct NumberRange
{
    public int min;
    public int max;
}
