/// <summary>A level reached by the elevator: the level it takes the player to.</summary>
[System.Serializable]
public class ElevatorLevel
{
    public int level;
}
