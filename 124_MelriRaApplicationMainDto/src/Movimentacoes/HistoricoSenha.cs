/*
 * Holds one history entry for a SituacaoSenha change, along with the user name, timestamp and
 * note. The defaults avoid nulls, and the Null subclass fixes every read to those defaults.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Runtime.Serialization;

    using NullGuard;

    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    [KnownType(typeof(HistoricoSenhaDtoNull))]
    public class HistoricoSenhaDto
    {
        #region Propriedades 

        /// <summary>
        /// Unlike the other history DTOs here, this default is the null-object SituacaoSenhaDtoNull
        /// rather than a plain new instance.
        /// </summary>
        public virtual SituacaoSenhaDto SituacaoSenha { get; set; } = new SituacaoSenhaDtoNull();

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        #endregion
    }

    public class HistoricoSenhaDtoNull : HistoricoSenhaDto
    {
        public override SituacaoSenhaDto SituacaoSenha => new SituacaoSenhaDtoNull();

        public override string NomeUsuario => string.Empty;

        public override string Observacao => string.Empty;

        public override DateTime DataHora => DateTime.MinValue;
    }
}
