/// <summary>A screw driver of the parking-jam scene, as its pool holds it.</summary>
public interface ScrewDriversInterface
{
}
