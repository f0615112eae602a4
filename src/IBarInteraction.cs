/// <summary>
/// Receives BarController's trigger calls: entering a bar, staying in it, leaving it.
/// </summary>
public interface IBarInteraction
{
    void EnterInBar();

    void StayInBar();

    void ExitBar();
}
