/*
 * Abstract base whose RegisterTypes hook does nothing unless a subclass overrides it.
 */
namespace TalriBex.Framework.AppServices.Types
{
    public abstract class RegisterTypeServiceBase
    {
        public virtual void RegisterTypes()
        {
        }
    }
}
