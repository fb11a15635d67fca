/*
 * Holds one transaction history entry whose situation is a CodigoDescricaoDto, alongside a
 * timestamp, a user name and a note. The Null subclass always returns only the defaults.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Runtime.Serialization;

    using NullGuard;

    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    [KnownType(typeof(HistoricoTransacaoDtoNull))]
    public class HistoricoTransacaoDto
    {
        #region Propriedades 

        public virtual CodigoDescricaoDto SituacaoTransacao { get; set; } = new CodigoDescricaoDto();

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        #endregion
    }

    public class HistoricoTransacaoDtoNull : HistoricoTransacaoDto
    {
        /// <summary>
        /// Each read builds a new CodigoDescricaoDto, so two reads never return the same instance
        /// and any change made to one is lost.
        /// </summary>
        public override CodigoDescricaoDto SituacaoTransacao => new CodigoDescricaoDto();

        public override string NomeUsuario => string.Empty;

        public override string Observacao => string.Empty;

        public override DateTime DataHora => DateTime.MinValue;
    }
}
