// Stand-in for Unity 4's IUnityContainer (Microsoft.Practices.Unity): the container methods that the
// suite calls; UnityContainer hands them on to the served Unity 5 container.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime);

        object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides);

        IEnumerable<object> ResolveAll(Type t, params ResolverOverride[] resolverOverrides);
    }
}
