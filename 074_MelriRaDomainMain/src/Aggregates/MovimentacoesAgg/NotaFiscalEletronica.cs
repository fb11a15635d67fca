/*
 * Decides whether an electronic invoice's referenced items add up to a zero tax total. The
 * abstract note adds delivery date, operation-location indicator and agricultural data to the base
 * fiscal document. The check reads the inherited product item list on each call and keeps no state
 * of its own.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract class NotaFiscalEletronica : DocumentoFiscalEletronico
    {
        #region Propriedades
        public virtual DateTime DataPrevisaoEntrega { get; protected set; }
        public virtual IndicadorLocalOperacao IndicadorLocalOperacao { get; protected set; }
        public virtual DadosAgropecuarios DadosAgropecuarios { get; protected set; }
        #endregion Propriedades

        #region Construtores
        public NotaFiscalEletronica() : base()
        {
            
        }
        #endregion Construtores

        #region Passou no ICMS Pleno
        /// <summary>
        /// Returns true only when at least one qualifying item exists and their Cofins values sum
        /// to exactly zero; an empty selection gives false, not true.
        /// </summary>
        public bool PassouNoIcmsPlenoPeloTotalDaNota()
        {
            // Only items that are not cancelled and carry a non-empty referenced access key count,
            // so cancelled lines cannot change the result.
            var itens = this.ItemsDocumentoFiscalProduto.Where(item => !item.Cancelado && !item.ChaveAcessoDfeReferenciado.IsNullOrEmpty());

            // Any() is needed because a sum over no items is zero, which would otherwise report
            // true for a note with no qualifying items.
            if (!itens.Any())
            {
                return false;
            }

            // For example, qualifying items with Cofins 0 and 0 give true, and 0 and 1.50 give
            // false; values of 2 and -2 would also sum to zero and give true.
            var totalIcmsSt = itens.Sum(item => item.Cofins.ValorDaCofins);
            return totalIcmsSt == 0;
        }
        #endregion Passou no ICMS Pleno
    }
}
