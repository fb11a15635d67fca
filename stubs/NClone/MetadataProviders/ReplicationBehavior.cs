// Stand-in for NClone.MetadataProviders.ReplicationBehavior (NClone, not served): how Clone.ObjectGraph
// treats a member marked with CustomReplicationBehavior.
namespace NClone.MetadataProviders
{
    public enum ReplicationBehavior
    {
        /// <summary>The clone gets the same reference as the source, not a copy of it.</summary>
        Copy,

        /// <summary>The member is left out of the copy when the source holds null.</summary>
        IgnoreIfNull
    }
}
