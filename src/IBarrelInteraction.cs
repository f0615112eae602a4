/// <summary>
/// Receives the type of the drink barrel that BarrelController was touched with.
/// </summary>
public interface IBarrelInteraction
{
    void TouchBarrel(int barrelType);
}
