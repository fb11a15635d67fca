/*
 * Holds two string fields that default to empty, plus a null-object subtype.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DefensivoDtoNull))]
    public class DefensivoDto
    {
        public virtual String NumeroReceituario { get; set; } = string.Empty;
        public virtual String CpfResponsavelTecnico { get; set; } = string.Empty;
    }

    /// <summary>
    /// These overrides keep setters and their own backing fields, so values assigned to a
    /// DefensivoDtoNull are stored and returned.
    /// </summary>
    public class DefensivoDtoNull : DefensivoDto
    {
        public override string NumeroReceituario { get; set; } = string.Empty;
        public override string CpfResponsavelTecnico { get; set; } = string.Empty;
    }
}
