/*
 * Parameterless exception with no message, raised by CollectionReplicator.From for a null tail.
 */
using System;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class OpLogTailIsNullException : Exception
    {
        public OpLogTailIsNullException()
        {
        }
    }
}
