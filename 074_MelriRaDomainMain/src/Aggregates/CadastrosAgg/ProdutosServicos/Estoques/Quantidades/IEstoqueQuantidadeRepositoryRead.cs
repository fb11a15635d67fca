/*
 * Read-only queries over stock quantity movements. Some members take ObjectId references and
 * others take string references, so callers must convert to match. Single-date members return flat
 * sequences. The members that take many dates return dictionaries keyed by DateTime, each holding
 * a list for that date. Inventory valuation members take ProdutoEmpresa objects instead of bare
 * references and a ValorEscriturarInventario choice.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public interface IEstoqueQuantidadeRepositoryRead
    {
        /// <summary>
        /// Returns results at one date; the next member takes the same inputs but returns items of
        /// type ItemEstoqueQuantidadeMovimentada.
        /// </summary>
        IEnumerable<EstoqueQuantidadeMovimentada> ObterQuantidadeMovimentada(IEnumerable<ObjectId> estoquesReferencias, DateTime data);
        IEnumerable<ItemEstoqueQuantidadeMovimentada> ObterQuantidadeMovimentadaItem(IEnumerable<ObjectId> estoquesReferencias, DateTime data);
        /// <summary>
        /// The ValorEscriturarInventario argument chooses how the inventory values are computed;
        /// the overload at 185 does the same for several dates.
        /// </summary>
        IEnumerable<EstoqueValorEscriturarInventario> ObterValoresEscriturarInventario(IEnumerable<ProdutoEmpresa> estoquesReferencias, DateTime data, ValorEscriturarInventario valorEscriturar);
        /// <summary>
        /// Returns one entry per requested date, keyed by that DateTime, with that date's movements
        /// as a list.
        /// </summary>
        IDictionary<DateTime, List<EstoqueQuantidadeMovimentada>> ObterQuantidadesMovimentadas(IEnumerable<ObjectId> estoquesReferencias, IEnumerable<DateTime> datas);
        IDictionary<DateTime, List<EstoqueValorEscriturarInventario>> ObterValoresEscriturarInventario(IEnumerable<ProdutoEmpresa> produtos, IEnumerable<DateTime> datas, ValorEscriturarInventario valorEscriturar);
        /// <summary>
        /// Takes a single string reference and returns one EstoqueQuantidadeMovimentadaSaldo object
        /// instead of a sequence.
        /// </summary>
        EstoqueQuantidadeMovimentadaSaldo ObterQuantidadeMovimentadaSaldo(string estoqueReferencia);
        IEnumerable<HistoricoEstoqueAcumuladoPessoa> ObterEstoqueAcumuladoPessoa(string estoqueReferencia);
        /// <summary>
        /// Takes a person reference, while the member above takes a stock reference; the member
        /// below adds a date range to this query.
        /// </summary>
        IEnumerable<HistoricoEstoqueAcumuladoProduto> ObterEstoqueAcumuladoProduto(string pessoaReferencia);
        IEnumerable<HistoricoEstoqueAcumuladoProduto> ObterEstoqueAcumuladoProdutoPorData(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);
        IEnumerable<HistoricoEstoqueMovimentacao> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Here the date range comes before the reference. That order differs from the history
        /// query above, so positional arguments must follow each signature.
        /// </summary>
        IEnumerable<EstoqueQuantidadeComposicao> ObterQuantidadeMontagemDesmontagem(DateTime dataInicial, DateTime dataFinal, string estoqueReferencia);
        IEnumerable<EstoqueQuantidadeComposicao> ObterSaidaEstoqueQuantidadeComposicao(DateTime dataInicial, DateTime dataFinal);
        IEnumerable<EstoqueQuantidadeAjusteManual> ObterAjusteManual(DateTime dataInicial, DateTime dataFinal, string estoqueReferencia);
        /// <summary>
        /// Takes an ObjectId, not a string like its neighbours, and returns a plain decimal.
        /// </summary>
        decimal ObterEstoqueInicial(ObjectId estoqueReferencia);
        IEnumerable<EstoqueQuantidadeReserva> ObterDadosQuantidadeMovimentadaReserva(string estoqueReferencia);
    }
}
