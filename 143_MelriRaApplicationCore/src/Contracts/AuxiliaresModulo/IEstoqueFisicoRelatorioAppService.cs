/*
 * Physical stock report contract with three synchronous queries, each taking a company reference.
 * It returns products per physical stock, and a product's history in a date range with an int
 * history type. It also returns internal movements filtered by product, stock, period and the
 * estoqueFisicoOrigem flag.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IEstoqueFisicoRelatorioAppService
    {
        IEnumerable<ProdutoEstoqueFisicoDto> ObterProdutosPorEstoqueFisico(string estoqueFisicoReferencia, string empresaReferencia);
        IEnumerable<ProdutoEstoqueFisicoDto> ObterHistoricoProdutoPorEstoqueFisico(string produtoReferencia, DateTime dataInicial, DateTime dataFinal, int tipoHistoricoEstoqueFisico, string empresaReferencia);
        IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorioDto> ObterMovimentacoesInternas(string produtoReferencia, string estoqueFisicoReferencia, bool estoqueFisicoOrigem, DateTime dataInicial, DateTime dataFinal, string empresaReferencia);
    }
}
