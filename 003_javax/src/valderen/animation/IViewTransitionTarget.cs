namespace valderen.animation
{
    /// <summary>
    /// What a view transition acts on; the manager only hands it to IViewTransition.executeTransition.
    /// </summary>
    public interface IViewTransitionTarget
    {
    }
}
