/*
 * Declares a search of ObjetoZenrizoDominioDto items by inclusion date range, plus a synchronous
 * call that flags the items with the given reference strings to be synchronized and queried again.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoSincronizacaoDominioAppService
    {
        Task<IEnumerable<ObjetoZenrizoDominioDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        void SetarSincronizarConsultarNovamente(IEnumerable<string> referencias);
    }
}
