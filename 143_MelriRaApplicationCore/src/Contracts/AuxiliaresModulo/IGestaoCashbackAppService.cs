/*
 * Declares cashback operations for a user: two asynchronous period searches returning
 * ItemCreditoDebitoCashbackDto entries, one for credits and one for debits, plus a transfer
 * between parties.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoCashbackAppService
    {
        Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarCreditosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarDebitosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike the searches, the transfer is synchronous and returns nothing, so callers get no
        /// result value back to inspect.
        /// </summary>
        void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto, IUsuarioIdentity usuarioIdentity);
    }
}
