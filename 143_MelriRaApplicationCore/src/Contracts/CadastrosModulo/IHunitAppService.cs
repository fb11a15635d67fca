/*
 * Declares the Hunit integration service. It reads synchronized rooms, integrated portals and
 * pending packages as raw ApiHunit response classes, lists pending reservations, and turns a
 * reservation into stays or confirms its changes. A bulk room send is also included. Every member
 * except InativarReserva takes an IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Package;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Portal;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Room;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IHunitAppService
    {
        Task<RoomRateRs> ObterQuartosSincronizadosHunit(IUsuarioIdentity usuarioIdentity);
        Task<PortalRs> ObterPortaisIntegradosHunit(IUsuarioIdentity usuarioIdentity);
        Task<PackageRs> ObterPendenciasAtualizacaoHunit(IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ReservaHunitDto>> ObterReservasPendentesHunit(IUsuarioIdentity usuarioIdentity, PesquisaDto pesquisa);
        /// <summary>
        /// One reservation can yield several HospedagemDto values. Check-in and check-out times are
        /// passed as DateTime arguments.
        /// </summary>
        Task<IEnumerable<HospedagemDto>> GerarHospedagemHunit(ReservaHunitDto reserva, DateTime horaCheckIn, DateTime horaCheckOut, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<HospedagemDto>> ConfirmarModificacao(ReservaHunitDto reserva, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The only member that takes no user identity; it receives just the reservation id and
        /// returns a bare Task.
        /// </summary>
        Task InativarReserva(string idReserva);
        /// <summary>
        /// Takes several agrupamento references at once with a required sincronizarTarifas flag,
        /// and returns a sequence of strings.
        /// </summary>
        Task<IEnumerable<string>> EnviarQuartosAsync(IEnumerable<string> agrupamentosReferencia, EnviarQuartosHunitPeriodoDto enviarQuartosHunitPeriodo, bool sincronizarTarifas, IUsuarioIdentity usuarioIdentity);
    }
}
