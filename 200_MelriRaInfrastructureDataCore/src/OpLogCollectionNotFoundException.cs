/*
 * Parameterless exception with no message; the type itself identifies the failure.
 */
using System;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class OpLogCollectionNotFoundException : Exception
    {
        public OpLogCollectionNotFoundException()
        {
        }
    }
}
