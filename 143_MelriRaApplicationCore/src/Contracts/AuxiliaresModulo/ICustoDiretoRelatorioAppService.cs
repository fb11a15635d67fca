/*
 * Contract with one asynchronous query that returns CustoDto records for a date range, filtered by
 * the ativo flag and taking the caller's identity.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ICustoDiretoRelatorioAppService
    {
        Task<IEnumerable<CustoDto>> ObterCustos(DateTime dataInicial, DateTime dataFinal, bool ativo, IUsuarioIdentity usuarioIdentity);
    }
}
