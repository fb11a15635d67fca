/*
 * Contract for a transfer report that lists TransferenciaDto in a date range, filtered by an
 * integer situation code and by origin and destination accounts, with a consolidated flag and the
 * caller's identity.
 */
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ITransferenciaRelatorioAppService
    {
        IEnumerable<TransferenciaDto> ObterListaDeTransferencias(DateTime dataInicial, DateTime dataFinal,
            int situacao, string contaOrigem, string contaDestino, IUsuarioIdentity usuarioIdentity, bool consolidado);
    }
}
