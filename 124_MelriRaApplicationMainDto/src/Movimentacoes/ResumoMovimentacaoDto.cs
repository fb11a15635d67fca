/*
 * Summarizes one movement for listings: id, type, number, person name, issue time and total.
 * ResumoMovimentacaoDtoNull stands in where no movement exists and keeps returning the same fixed
 * values.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(ResumoMovimentacaoDtoNull))]
    public class ResumoMovimentacaoDto
    {
        #region Propriedades

        public virtual string Id { get; set; } = string.Empty;

        public virtual TipoMovimentacao Tipo { get; set; } = TipoMovimentacao.NenhumResumoPagamento;

        /// <summary>
        /// Has no setter and is recomputed from Tipo on every read, so it always follows the
        /// current Tipo.
        /// </summary>
        public virtual string TipoPaf
        {
            get { return Tipo.RetornarDescricaoPeloValor<DescricaoCurtaAttribute>(); }
        }

        public virtual long Numero { get; set; }

        public virtual string NomePessoa { get; set; } = string.Empty;

        /// <summary>
        /// Set once, when the object is built.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        public virtual decimal Total { get; set; }

        #endregion
    }

    /// <summary>
    /// Only the getters are overridden. The inherited setters still store values, but reads ignore
    /// them, so assigning to this object has no visible effect.
    /// </summary>
    public class ResumoMovimentacaoDtoNull : ResumoMovimentacaoDto
    {
        public override string Id => string.Empty;
        public override TipoMovimentacao Tipo => TipoMovimentacao.NenhumResumoPagamento;
        public override string TipoPaf => Tipo.RetornarDescricaoPeloValor<DescricaoCurtaAttribute>();
        public override long Numero => 0;
        public override string NomePessoa => string.Empty;
        /// <summary>
        /// Returns DateTime.Now on every read, so two reads can differ.
        /// </summary>
        public override DateTime DataHoraEmissao => DateTime.Now;
        public override decimal Total => decimal.Zero;
    }
}
