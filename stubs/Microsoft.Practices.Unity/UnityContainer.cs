// Stand-in for Unity 4's UnityContainer (Microsoft.Practices.Unity): a container over the served
// Unity 5 container, which does the registering and resolving.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Unity;
using UnityFive = Unity;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : IUnityContainer
    {
        // The Unity 5 container that an InjectionFactory is called with maps back to this container.
        private static readonly ConditionalWeakTable<UnityFive.IUnityContainer, UnityContainer> Containers =
            new ConditionalWeakTable<UnityFive.IUnityContainer, UnityContainer>();

        private readonly UnityFive.IUnityContainer _container;

        public UnityContainer()
        {
            _container = new UnityFive.UnityContainer();
            _container.AddExtension(new DependencyExtension());
            Containers.Add(_container, this);
            // Classes that take an IUnityContainer get this one.
            _container.RegisterInstance(typeof(IUnityContainer), null, this, new UnityFive.Lifetime.ExternallyControlledLifetimeManager());
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // A null to takes from's value here, whereas Unity 4 throws ArgumentNullException for
            // a null to.
            if (to == null)
            {
                to = from;
            }
            if (from == null)
            {
                from = to;
            }

            var factory = injectionMembers.OfType<InjectionFactory>().FirstOrDefault();
            if (factory != null)
            {
                _container.RegisterFactory(from, name, (c, t, n) => factory.FactoryFunc(Containers.GetValue(c, _ => this)),
                    (UnityFive.Lifetime.IFactoryLifetimeManager)lifetimeManager?.Criar());
                return this;
            }

            var members = injectionMembers.OfType<InjectionConstructor>().Select(m => m.Converter()).ToArray();
            if (from.IsGenericTypeDefinition && !to.IsGenericTypeDefinition)
            {
                // An open generic mapped to a plain class serves the closed forms that the class implements.
                foreach (var closed in ClosedForms(from, to))
                {
                    _container.RegisterType(closed, to, name, (UnityFive.Lifetime.ITypeLifetimeManager)lifetimeManager?.Criar(), members);
                }
                return this;
            }
            _container.RegisterType(from, to, name, (UnityFive.Lifetime.ITypeLifetimeManager)lifetimeManager?.Criar(), members);
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
        {
            _container.RegisterInstance(t, name, instance, (UnityFive.Lifetime.IInstanceLifetimeManager)lifetime?.Criar());
            return this;
        }

        public object Resolve(Type t, string name, params ResolverOverride[] resolverOverrides)
        {
            return _container.Resolve(t, name, ResolverOverride.Converter(resolverOverrides));
        }

        public IEnumerable<object> ResolveAll(Type t, params ResolverOverride[] resolverOverrides)
        {
            return _container.ResolveAll(t, ResolverOverride.Converter(resolverOverrides));
        }

        public void Dispose()
        {
            _container.Dispose();
        }

        private static IEnumerable<Type> ClosedForms(Type openGeneric, Type type)
        {
            var types = new List<Type>(type.GetInterfaces());
            for (var baseType = type; baseType != null; baseType = baseType.BaseType)
            {
                types.Add(baseType);
            }
            return types.Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == openGeneric).Distinct();
        }
    }
}
