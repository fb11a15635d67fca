using System;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Bit flags: values combine with |, and InsertUpdateAndDelete is 7. Unsupported sits far above
    /// so it never overlaps a combination of the three operations.
    /// </summary>
    [Flags]
    public enum Operations
    {
        /// <summary>
        /// No operations
        /// </summary>
        None  = 0,

        /// <summary>
        /// Insert operation
        /// </summary>
        Insert = 1,

        /// <summary>
        /// Update operation
        /// </summary>
        Update = 2,

        /// <summary>
        /// Delete operation
        /// </summary>
        Delete = 4,

        /// <summary>
        /// Insert, update and delete
        /// </summary>
        InsertUpdateAndDelete = Insert | Update | Delete,

        /// <summary>
        /// Unsupported operation
        /// </summary>
        Unsupported = 1024
    }
}
