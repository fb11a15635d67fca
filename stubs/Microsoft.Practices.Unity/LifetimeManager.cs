// Stand-in for Unity 4's lifetime managers (Microsoft.Practices.Unity): each one names the served
// Unity 5 lifetime manager that a registration gets.
using UnityFive = Unity.Lifetime;

namespace Microsoft.Practices.Unity
{
    public abstract class LifetimeManager
    {
        /// <summary>A new Unity 5 manager for one registration (Unity 5 refuses to share one).</summary>
        internal abstract UnityFive.LifetimeManager Criar();
    }

    /// <summary>One instance per container, created on first resolve.</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        internal override UnityFive.LifetimeManager Criar()
        {
            return new UnityFive.ContainerControlledLifetimeManager();
        }
    }
}
