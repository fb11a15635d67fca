// Stand-in for the TinyIoC container inside Nancy (the Nancy package is served by no registry):
// instances and types registered by the bootstrapper; a type not registered is built through its
// widest constructor that can be filled, and an interface not registered through a class of the
// loaded assemblies that implements it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nancy.TinyIoc
{
    public class TinyIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _registrations = new Dictionary<Type, Func<object>>();

        public void Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            _registrations[typeof(RegisterType)] = () => instance;
        }

        /// <summary>
        /// Each resolve builds a new object of the type.
        /// </summary>
        public void Register<RegisterType>() where RegisterType : class
        {
            _registrations[typeof(RegisterType)] = () => Construct(typeof(RegisterType));
        }

        public object Resolve(Type type)
        {
            if (_registrations.TryGetValue(type, out var factory))
            {
                return factory();
            }

            if (type.IsAbstract || type.IsInterface)
            {
                var implementation = Implementation(type) ?? throw new InvalidOperationException($"Nothing implements {type} to resolve it.");
                return Resolve(implementation);
            }

            return Construct(type);
        }

        internal IEnumerable<Type> RegisteredTypes => _registrations.Keys;

        private object Construct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType, 0)))
                ?? throw new InvalidOperationException($"No constructor of {type} can be filled from the container.");

            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }

        private bool CanResolve(Type type, int depth)
        {
            if (_registrations.ContainsKey(type))
            {
                return true;
            }

            if (depth > 16 || type.IsValueType || type == typeof(string))
            {
                return false;
            }

            if (type.IsAbstract || type.IsInterface)
            {
                var implementation = Implementation(type);
                return implementation != null && CanResolve(implementation, depth + 1);
            }

            return type.GetConstructors().Any(c => c.GetParameters().All(p => CanResolve(p.ParameterType, depth + 1)));
        }

        private static Type Implementation(Type type)
        {
            return AssemblyScanner.Types().FirstOrDefault(t => t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t));
        }
    }
}
