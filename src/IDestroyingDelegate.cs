/// <summary>
/// Exposes a settable Callback tied to destruction; PauseButton assigns its unpause routine to it
/// on the navigation popup.
/// </summary>
public interface IDestroyingDelegate
{
    Callback onDestroy { get; set; }
}
