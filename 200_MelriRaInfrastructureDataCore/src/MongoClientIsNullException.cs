/*
 * Parameterless exception with no message; only its type tells callers what failed.
 */
using System;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class MongoClientIsNullException : Exception
    {
        public MongoClientIsNullException()
        {
        }
    }
}
