// Stand-in for Unity 4's DependencyAttribute (Microsoft.Practices.Unity): a property marked with it
// is filled from the container once the object is built, by a strategy added to the served Unity 5
// container.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Unity.Builder;
using Unity.Extension;
using Unity.Strategies;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// Only properties can carry this attribute here, unlike Unity 4, which also lets constructor
    /// and method parameters take it to name what they are resolved as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute()
        {
        }

        public DependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal class DependencyExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.Strategies.Add(new DependencyStrategy(), UnityBuildStage.Initialization);
        }
    }

    internal class DependencyStrategy : BuilderStrategy
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> Properties = new ConcurrentDictionary<Type, PropertyInfo[]>();

        public override void PostBuildUp(ref BuilderContext context)
        {
            var existing = context.Existing;
            if (existing == null)
            {
                return;
            }
            var properties = Properties.GetOrAdd(existing.GetType(), t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.IsDefined(typeof(DependencyAttribute), true)).ToArray());
            foreach (var property in properties)
            {
                var name = property.GetCustomAttribute<DependencyAttribute>(true).Name;
                property.SetValue(existing, context.Resolve(property.PropertyType, name));
            }
        }
    }
}
