/*
 * Declares a transition that is executed against an IViewTransitionTarget.
 */
namespace valderen.animation
{
    public interface IViewTransition
    {
        void executeTransition( IViewTransitionTarget target );
    }
}
