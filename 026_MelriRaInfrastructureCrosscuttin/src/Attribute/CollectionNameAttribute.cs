using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Name of the MongoDB collection that holds an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class CollectionNameAttribute : System.Attribute
    {
        public CollectionNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
