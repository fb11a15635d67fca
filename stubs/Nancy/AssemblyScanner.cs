// Part of the Nancy stand-in (the Nancy package is served by no registry): the types of the
// assemblies loaded in the process, where modules and implementations are looked for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Nancy
{
    internal static class AssemblyScanner
    {
        private static readonly ConcurrentDictionary<Assembly, Type[]> TypesByAssembly = new ConcurrentDictionary<Assembly, Type[]>();

        public static IEnumerable<Type> Types()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => !assembly.IsDynamic)
                .SelectMany(assembly => TypesByAssembly.GetOrAdd(assembly, Load));
        }

        private static Type[] Load(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes().Where(Carrega).ToArray();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null && Carrega(type)).ToArray();
            }
        }

        /// <summary>
        /// A type whose fields name an assembly the runtime lacks (WPF under Mono) cannot be
        /// compared with others, so it is left out of the scan.
        /// </summary>
        private static bool Carrega(Type type)
        {
            try
            {
                return typeof(object).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }
    }
}
