/*
 * Builds one row of a physical-stock quantity history from an EstoqueFisicoQuantidadeItem. Criar
 * looks up the movement, production order and internal movement that the item references in the
 * supplied collections. The private constructor then derives a key from those references, a
 * description text, the date and the starting quantity. SomarQuantidade later adds further amounts
 * to that quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public class HistoricoQuantidadeEstoqueFisico
    {
        private readonly string _chave;
        private readonly DateTime _data;
        private readonly string _tipo;
        private decimal _quantidade;

        /// <summary>
        /// Leaves every field at its default: null key and description, default date and zero
        /// quantity.
        /// </summary>
        public HistoricoQuantidadeEstoqueFisico()
        {
        }

        public static HistoricoQuantidadeEstoqueFisico Criar(EstoqueFisicoQuantidadeItem item, IEnumerable<MovimentacoesAgg.Movimentacao> movimentacoes, IEnumerable<OrdensProducao.OrdemProducao> ordensProducao, IEnumerable<EstoqueFisicoMovimentacaoInterna> movimentacaoInternas)
        {
            // Each collection must be non-null. A lookup with no match yields null, and the
            // constructor then adds no text for that reference.
            var movimentacao = movimentacoes.FirstOrDefault(x => x.Id.Equals(item.MovimentacaoReferencia));
            var ordemProducao = ordensProducao.FirstOrDefault(x => x.Id.Equals(item.OrdemProducaoReferencia));
            var movimentacaoInterna = movimentacaoInternas.FirstOrDefault(x => x.Id.Equals(item.MovimentacaoInternaReferencia));

            return new HistoricoQuantidadeEstoqueFisico(item, movimentacao, ordemProducao, movimentacaoInterna);
        }

        private HistoricoQuantidadeEstoqueFisico(EstoqueFisicoQuantidadeItem estoqueFisicoQuantidadeItem, MovimentacoesAgg.Movimentacao movimentacao, OrdensProducao.OrdemProducao ordemProducao, EstoqueFisicoMovimentacaoInterna movimentacaoInterna)
        {
            // The key joins the movement, internal movement and production order references, in
            // that order.
            _chave = string.Concat(estoqueFisicoQuantidadeItem.MovimentacaoReferencia.ToStringOrEmpty(), estoqueFisicoQuantidadeItem.MovimentacaoInternaReferencia.ToStringOrEmpty(), estoqueFisicoQuantidadeItem.OrdemProducaoReferencia.ToStringOrEmpty());
            // Production-order quantities also append their Desmontado flag as True or False, so
            // entries of the same order with and without disassembly get different keys. Other
            // quantity types append nothing.
            _chave = string.Concat(Chave, (estoqueFisicoQuantidadeItem.EstoqueQuantidade as EstoqueQuantidadeOrdemProducao)?.Desmontado.ToString() ?? string.Empty);
            // The description starts from the quantity's ToString. Each resolved reference below
            // appends its own section, so several sections can stack.
            _tipo = estoqueFisicoQuantidadeItem.EstoqueQuantidade.ToString();

            if (movimentacao != null)
            {
                // Pessoa and its Nome must be non-null here.
                _tipo = string.Concat(Tipo, $". Número: {movimentacao.Numero} - Pessoa: {movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis()} {movimentacao.Pessoa.CpfCnpjFormatado}");
            }

            if (ordemProducao != null)
            {
                if (estoqueFisicoQuantidadeItem.EstoqueQuantidade is EstoqueQuantidadeOrdemProducao estoqueQuantidadeOrdemProducao && estoqueQuantidadeOrdemProducao.Desmontado)
                {
                    // Added before the order section, so the text reads "<tipo> desmontada.
                    // Número: 12 - <descrição>".
                    _tipo = string.Concat(Tipo, " desmontada");
                }

                _tipo = string.Concat(Tipo, $". Número: {ordemProducao.Numero} - {ordemProducao.Descricao}");
            }

            if (movimentacaoInterna != null)
            {
                // Origin and destination must be set. A missing Colaborador leaves the name blank.
                _tipo = string.Concat(Tipo, $". Origem: {movimentacaoInterna.EstoqueFisicoOrigem.Descricao} - Destino: {movimentacaoInterna.EstoqueFisicoDestino.Descricao} - Colaborador: {movimentacaoInterna.Colaborador?.Nome} - Obs.: {movimentacaoInterna.Observacao}");
            }

            Quantidade = estoqueFisicoQuantidadeItem.EstoqueQuantidade.Quantidade;
            _data = estoqueFisicoQuantidadeItem.DataInclusao;
        }

        public virtual string Chave
        {
            get
            {
                return _chave;
            }
        }

        public virtual DateTime Data
        {
            get
            {
                return _data;
            }
        }

        public virtual string Tipo
        {
            get
            {
                return _tipo;
            }
        }

        public virtual decimal Quantidade
        {
            get
            {
                return _quantidade;
            }
            private set
            {
                _quantidade = value;
            }
        }

        /// <summary>
        /// Adds to the current quantity, and a negative amount lowers it: a quantity of 5 followed
        /// by SomarQuantidade(-2) gives 3.
        /// </summary>
        public virtual void SomarQuantidade(decimal quantidade)
        {
            Quantidade += quantidade;
        }
    }
}
