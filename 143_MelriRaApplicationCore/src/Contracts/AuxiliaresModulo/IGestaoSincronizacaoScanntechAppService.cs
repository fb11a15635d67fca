/*
 * Declares management of ObjetoSincronizacaoScanntechDto records. Records can be looked up by
 * inclusion date range or by reference strings, and synchronous calls mark them as not
 * synchronized or synchronized.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoSincronizacaoScanntechAppService
    {
        Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        void SetarNaoSincronizado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes only the user identity and no records or references, unlike SetarNaoSincronizado,
        /// which receives the records to change.
        /// </summary>
        void SetarSincronizado(IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorReferencias(IEnumerable<string> referencias, IUsuarioIdentity usuarioIdentity);
    }
}
