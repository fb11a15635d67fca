// Stand-in for Unity 4's injection members (Microsoft.Practices.Unity): InjectionFactory and
// InjectionConstructor, handed on to the served Unity 5 container.
using System;
using UnityFive = Unity.Injection;

namespace Microsoft.Practices.Unity
{
    public abstract class InjectionMember
    {
    }

    /// <summary>Builds the registered type by calling the given function with the container.</summary>
    public class InjectionFactory : InjectionMember
    {
        public InjectionFactory(Func<IUnityContainer, object> factoryFunc)
        {
            FactoryFunc = factoryFunc ?? throw new ArgumentNullException(nameof(factoryFunc));
        }

        internal Func<IUnityContainer, object> FactoryFunc { get; }
    }

    /// <summary>Picks the constructor whose parameters take the given values, and passes them.</summary>
    public class InjectionConstructor : InjectionMember
    {
        private readonly object[] _parameterValues;

        public InjectionConstructor(params object[] parameterValues)
        {
            _parameterValues = parameterValues;
        }

        internal UnityFive.InjectionMember Converter()
        {
            return new UnityFive.InjectionConstructor(_parameterValues);
        }
    }
}
