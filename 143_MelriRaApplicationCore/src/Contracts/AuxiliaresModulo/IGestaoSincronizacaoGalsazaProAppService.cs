/*
 * Declares management of sales synchronization records: an asynchronous date-range search, a
 * synchronous re-enqueue of given records, and a retroactive generation over a date range.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoSincronizacaoGalsazaProAppService
    {
        Task<IEnumerable<VendaSincronizacaoGalsazaProDto>> PesquisarPorData(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        void Reenfileirar(IEnumerable<VendaSincronizacaoGalsazaProDto> registros);
        /// <summary>
        /// Returns an integer result rather than the generated records themselves.
        /// </summary>
        Task<int> GerarRetroativas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
    }
}
