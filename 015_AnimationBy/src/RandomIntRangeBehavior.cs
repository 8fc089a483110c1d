/// <summary>A roll's range: from the minimum (included) to the maximum (excluded).</summary>
public class RandomIntRangeBehavior
{
    public int Min { get; }
    public int Max { get; }

    public RandomIntRangeBehavior(float min, float max)
    {
        Min = (int)min;
        Max = (int)max;
    }
}
