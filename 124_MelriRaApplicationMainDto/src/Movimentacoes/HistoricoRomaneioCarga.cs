/*
 * Holds one history entry with a situation, a reference, a timestamp, a user name and a note, and
 * gives every property a default so that none starts out null. A null-object subclass always reads
 * back those same defaults.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Runtime.Serialization;

    using NullGuard;

    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    /// <summary>
    /// KnownType lets a data contract serializer accept the Null subclass wherever this base type
    /// is declared.
    /// </summary>
    [KnownType(typeof(HistoricoRomaneioCargaDtoNull))]
    public class HistoricoRomaneioCargaDto
    {
        #region Propriedades 

        public virtual SituacaoMovimentacaoDto Situacao { get; set; } = new SituacaoMovimentacaoDto();

        public virtual string RomaneioCargaReferencia { get; set; } = string.Empty;

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        #endregion
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still write the base values, but
    /// reads ignore what was written.
    /// </summary>
    public class HistoricoRomaneioCargaDtoNull : HistoricoRomaneioCargaDto
    {
        public override string RomaneioCargaReferencia => string.Empty;

        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override DateTime DataHora => DateTime.MinValue;

        public override string NomeUsuario => string.Empty;

        public override string Observacao => string.Empty;
    }
}
