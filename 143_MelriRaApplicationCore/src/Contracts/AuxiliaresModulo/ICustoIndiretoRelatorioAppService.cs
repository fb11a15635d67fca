/*
 * One asynchronous query that returns CustoIndiretoDto records between mesAnoInicial and
 * mesAnoFinal, filtered by the ativo flag and taking the caller's identity.
 */
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ICustoIndiretoRelatorioAppService
    {
        Task<IEnumerable<CustoIndiretoDto>> ObterCustosIndiretos(DateTime mesAnoInicial, DateTime mesAnoFinal, bool ativo, IUsuarioIdentity usuarioIdentity);
    }
}
