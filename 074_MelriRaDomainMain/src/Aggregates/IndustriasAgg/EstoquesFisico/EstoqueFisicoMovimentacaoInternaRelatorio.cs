/*
 * Turns internal physical-stock movements into report rows, one per moved item, and narrows them
 * by product and by origin or destination stock. Criar pairs each movement with each of its items
 * and passes each pair to the row constructor. The constructor copies movement-level data (stocks,
 * user, date, collaborator, note) and item-level data (product, code, quantity, stock text) into
 * get-only properties. The optional filters then run in sequence.
 */
using MelriRa.Domain.Core;
using System.Collections.Generic;
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public class EstoqueFisicoMovimentacaoInternaRelatorio
    {
        public static IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorio> Criar(IEnumerable<EstoqueFisicoMovimentacaoInterna> movimentacoesInternas, string produtoReferencia, string estoqueFisicoReferencia, bool estoqueFisicoOrigem)
        {
            // The result has one row per movement-item pair, so two movements with three and one
            // items give four rows, and a movement with no items adds none.
            var retorno = movimentacoesInternas.SelectMany(movimentacaoInterna => movimentacaoInterna.Itens, (movimentacaoInterna, itemMovimentacaoInterna) => new EstoqueFisicoMovimentacaoInternaRelatorio(movimentacaoInterna, itemMovimentacaoInterna)).ToListEmptyWhenNull();

            if (!string.IsNullOrEmpty(produtoReferencia))
            {
                // This filter runs only when a product reference is given. The reference string is
                // parsed inside the lambda for each row and compared with the row's product
                // ObjectId.
                retorno = retorno.Where(x => x.ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoReferencia))).ToListEmptyWhenNull();
            }

            // The flag picks the side the stock reference is matched against: true keeps rows
            // whose origin matches, false keeps rows whose destination matches. Because this block
            // and the next are mutually exclusive, a stock reference filters exactly one side.
            if (!string.IsNullOrEmpty(estoqueFisicoReferencia) & estoqueFisicoOrigem)
            {
                retorno = retorno.Where(x => x.EstoqueFisicoOrigemReferencia.Equals(HelperObjectId.TryParseReferencia(estoqueFisicoReferencia))).ToListEmptyWhenNull();
            }

            if (!string.IsNullOrEmpty(estoqueFisicoReferencia) && !estoqueFisicoOrigem)
            {
                retorno = retorno.Where(x => x.EstoqueFisicoDestinoReferencia.Equals(HelperObjectId.TryParseReferencia(estoqueFisicoReferencia))).ToListEmptyWhenNull();
            }

            return retorno;
        }
        public EstoqueFisicoMovimentacaoInternaRelatorio(EstoqueFisicoMovimentacaoInterna movimentacaoInterna, EstoqueFisicoMovimentacaoInternaItem itemMovimentacaoInterna)
        {
            this.EstoqueFisicoDestinoReferencia = movimentacaoInterna.EstoqueFisicoDestinoReferencia;
            this.EstoqueFisicoDestino = movimentacaoInterna.EstoqueFisicoDestino.Descricao;
            this.EstoqueFisicoOrigem = movimentacaoInterna.EstoqueFisicoOrigem.Descricao;
            this.EstoqueFisicoOrigemReferencia = movimentacaoInterna.EstoqueFisicoOrigemReferencia;
            this.NomeUsuario = movimentacaoInterna.NomeUsuario;
            this.ProdutoReferencia = itemMovimentacaoInterna.ProdutoReferencia;
            this.ProdutoDescricao = itemMovimentacaoInterna.Descricao;
            this.ProdutoCodigoInterno = itemMovimentacaoInterna.CodigoInterno;
            this.Quantidade = itemMovimentacaoInterna.Quantidade;
            this.InformacaoEstoque = itemMovimentacaoInterna.ToTextRelatorio;
            this.Data = movimentacaoInterna.DataInclusao;
            // The collaborator name becomes null when the movement has no collaborator.
            this.Colaborador = movimentacaoInterna.Colaborador?.Nome;
            this.Observacao = movimentacaoInterna.Observacao;
        }

        public virtual ObjectId EstoqueFisicoDestinoReferencia { get; }
        public virtual string EstoqueFisicoDestino { get; }
        public virtual string EstoqueFisicoOrigem { get; }
        public virtual ObjectId EstoqueFisicoOrigemReferencia { get; }
        public virtual string NomeUsuario { get; }
        public virtual ObjectId ProdutoReferencia { get; }
        public virtual string ProdutoDescricao { get; }
        public virtual string ProdutoCodigoInterno { get; }
        public virtual decimal Quantidade { get; }
        public virtual string InformacaoEstoque { get; }
        public virtual DateTime Data { get; }
        public virtual string Colaborador { get; }
        public virtual string Observacao { get; }

        /// <summary>
        /// Leaves every property at its default value, because the get-only properties are assigned
        /// only in the other constructor.
        /// </summary>
        public EstoqueFisicoMovimentacaoInternaRelatorio()
        {
        }
    }
}
