/*
 * Declares the production order report contract. It has one query filtered by produced product,
 * date range, status code and company, one for disassemblies, and one listing orders under a
 * parent order reference. All three return plain sequences of DTOs.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IOrdemProducaoRelatorioAppService
    {
        IEnumerable<OrdemProducaoRelatorioDto> ObterOrdensProducao(string produtoProduzidoReferencia,
            DateTime dataInicial, DateTime dataFinal, int codigoSituacao, string empresaReferencia);

        IEnumerable<DesmontagemRelatorioDto> ObterDesmontagens(string produtoProduzidoReferencia,
            string ordemProducaoReferencia,
            DateTime dataInicial, DateTime dataFinal, bool pesquisarDataInicial, string empresaReferencia);

        IEnumerable<OrdemProducaoDto> ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(string ordemProducaoReferenciaParent, string empresaReferencia);
    }
}
