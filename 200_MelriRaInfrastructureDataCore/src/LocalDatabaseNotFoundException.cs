/*
 * Parameterless exception with no message; its type alone signals the failure.
 */
using System;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class LocalDatabaseNotFoundException : Exception
    {
        public LocalDatabaseNotFoundException()
        {
        }
    }
}
