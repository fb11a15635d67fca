/*
 * Mirrors the Dominio synchronization contract for ObjetoZenrizoFNRHDto. The difference is that
 * the re-query flag is set from the DTOs themselves rather than from reference strings.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoSincronizacaoFNRHAppService
    {
        Task<IEnumerable<ObjetoZenrizoFNRHDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        void SetarSincronizarConsultarNovamente(IEnumerable<ObjetoZenrizoFNRHDto> referencias);
    }
}
