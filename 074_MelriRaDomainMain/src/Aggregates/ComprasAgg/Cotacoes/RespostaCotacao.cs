/*
 * Holds one answer to a quotation: delivery and payment days, freight and its type, other costs, a
 * note and the per-item proposals. The constructor checks that amounts and day counts are not
 * negative, assigns an id, and stores the proposals. Item lookup, the availability flag and the
 * offered total all read the private proposal list. The total multiplies each available proposal's
 * unit price by a quantity that the caller supplies for that item.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.DFe.Common;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class RespostaCotacao
    {
        public RespostaCotacao(DateTime dataHoraResposta,
                               IEnumerable<PropostaItem> propostas,
                               int prazoEntregaDias = default(int),
                               int condicaoPagamentoDias = default(int),
                               decimal valorFrete = default(decimal),
                               TipoFreteCotacao tipoFrete = TipoFreteCotacao.CIF,
                               decimal valorOutrosCustos = default(decimal),
                               string observacao = default(string),
                               ObjectId id = default(ObjectId))
        {
            // Starts with an empty list, so the field is set even when the Propostas setter
            // returns early on a null value.
            this._propostas = new List<PropostaItem>();

            // Zero passes these checks and only negative values fail; they all run before any
            // property is assigned.
            AssertionConcern.AssertArgumentTrue(valorFrete >= 0, "O valor do frete da resposta não pode ser negativo.");
            AssertionConcern.AssertArgumentTrue(valorOutrosCustos >= 0, "O valor de outros custos da resposta não pode ser negativo.");
            AssertionConcern.AssertArgumentTrue(prazoEntregaDias >= 0, "O prazo de entrega da resposta não pode ser negativo.");
            AssertionConcern.AssertArgumentTrue(condicaoPagamentoDias >= 0, "O prazo de pagamento da resposta não pode ser negativo.");

            // A default or empty id gets a freshly generated ObjectId, and an explicit id is kept
            // as given.
            this.Id = id.IsDefaultOrEmpty() ? ObjectId.GenerateNewId() : id;
            this.DataHoraResposta = dataHoraResposta;
            this.PrazoEntregaDias = prazoEntregaDias;
            this.CondicaoPagamentoDias = condicaoPagamentoDias;
            this.ValorFrete = valorFrete;
            this.TipoFrete = tipoFrete;
            this.ValorOutrosCustos = valorOutrosCustos;
            this.Observacao = observacao;
            this.Propostas = propostas.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Assigns nothing, so every property keeps its type default until set through the
        /// protected setters.
        /// </summary>
        public RespostaCotacao()
        {
        }

        public virtual ObjectId Id { get; protected set; }
        public virtual DateTime DataHoraResposta { get; protected set; }
        public virtual int PrazoEntregaDias { get; protected set; }
        public virtual int CondicaoPagamentoDias { get; protected set; }
        public virtual decimal ValorFrete { get; protected set; }
        public virtual TipoFreteCotacao TipoFrete { get; protected set; }
        public virtual decimal ValorOutrosCustos { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual IReadOnlyCollection<PropostaItem> Propostas
        {
            get { return this._propostas.ToListEmptyWhenNull(); }
            protected set
            {
                // A null assignment is ignored, so the setter never replaces the stored list with
                // null.
                if (value.IsNull())
                    return;

                _propostas = value.ToListEmptyWhenNull();
            }
        }

        private IList<PropostaItem> _propostas;

        /// <summary>
        /// Returns the first proposal whose ItemCotacaoReferencia equals the given id, or null when
        /// none matches.
        /// </summary>
        public virtual PropostaItem ObterProposta(ObjectId itemCotacaoReferencia)
        {
            return _propostas.FirstOrDefault(x => x.ItemCotacaoReferencia.Equals(itemCotacaoReferencia));
        }

        public virtual bool PossuiItemDisponivel
        {
            // False for an empty list, and true as soon as any one proposal is marked available.
            get { return this._propostas.Any(x => x.Disponivel); }
        }

        /// <summary>
        /// Unavailable proposals are left out of the sum. For example, available prices of 2.50 and
        /// 4.00 with quantities 10 and 3 give 25 + 12 = 37. An empty list, or one where nothing is
        /// available, gives 0.
        /// </summary>
        public virtual decimal ObterValorTotalOfertado(Func<ObjectId, decimal> obterQuantidadeDoItem)
        {
            return this._propostas
                .Where(x => x.Disponivel)
                .Sum(x => x.PrecoUnitario * obterQuantidadeDoItem(x.ItemCotacaoReferencia));

        }
    }
}
