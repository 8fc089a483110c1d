/// <summary>A range of levels the next level is drawn from.</summary>
[System.Serializable]
public class LevelSegment
{
    public int startLevel;
    public int endLevel;
}
