/*
 * Parameterless exception with no message, raised by CollectionReplicator.From for a null or empty
 * source id.
 */
using System;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class SourceIdIsNullOrEmptyException : Exception
    {
        public SourceIdIsNullOrEmptyException()
        {
        }
    }
}
