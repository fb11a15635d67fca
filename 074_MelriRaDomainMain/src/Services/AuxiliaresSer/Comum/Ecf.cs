/*
 * Holds three string values and one sequence number as a plain data carrier, with accessors marked
 * so they are never inlined.
 */
#region

using System.Runtime.CompilerServices;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.Comum
{
    /// <summary>
    /// Being a struct, each assignment copies all four values, so setting a property on a copy
    /// leaves the source unchanged.
    /// </summary>
    public struct Ecf
    {
        #region Public Properties

        public string Modelo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string ModeloEcf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string NumeroFabricacaoEcf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// In a default instance this is 0 and the strings are null.
        /// </summary>
        public int NumeroSequencialEcf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        #endregion
    }
}
