/*
 * Exposes one awaited query that returns OrcamentoIndustriaRelatorioDto rows for a date range. It
 * is filtered by the ints tipoFiltroData and codigoSituacao, a pessoaReferencia string and the
 * caller's IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IOrcamentoIndustriaRelatorioAppService
    {
        Task<IEnumerable<OrcamentoIndustriaRelatorioDto>> ObterOrcamentosIndustria(DateTime dataInicial, DateTime dataFinal, int tipoFiltroData, int codigoSituacao,
            string pessoaReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
