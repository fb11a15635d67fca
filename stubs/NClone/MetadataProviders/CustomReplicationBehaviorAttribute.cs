// Stand-in for NClone.MetadataProviders.CustomReplicationBehaviorAttribute (NClone, not served): sets
// how Clone.ObjectGraph replicates a field, or the field behind a property.
using System;

namespace NClone.MetadataProviders
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CustomReplicationBehaviorAttribute : Attribute
    {
        public CustomReplicationBehaviorAttribute(ReplicationBehavior behavior)
        {
            Behavior = behavior;
        }

        public ReplicationBehavior Behavior { get; }
    }
}
