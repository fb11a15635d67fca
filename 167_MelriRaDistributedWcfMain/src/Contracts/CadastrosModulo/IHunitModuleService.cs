/*
 * Declares the WCF contract for the Hunit-named operations, each returning a Task and declaring an
 * ApplicationServiceError fault. Three parameterless queries return the RoomRateRs, PortalRs and
 * PackageRs classes from the ApiHunit layer. The rest work on ReservaHunitDto entries: listing
 * them by a PesquisaDto, turning one into HospedagemDto lists, acting on a reservation by its
 * string id, or sending room groups with a period.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Package;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Portal;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Room;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IHunitModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RoomRateRs> ObterQuartosSincronizadosHunit();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PortalRs> ObterPortaisIntegradosHunit();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PackageRs> ObterPendenciasAtualizacaoHunit();

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<ReservaHunitDto>> ObterReservasPendentesHunit(PesquisaDto pesquisa);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ConfirmarModificacao(ReservaHunitDto reserva);

        /// <summary>
        /// Check-in and check-out times arrive as separate DateTime values next to the
        /// ReservaHunitDto, and the result is a sequence, so one reservation may yield several
        /// HospedagemDto entries.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> GerarHospedagemHunit(ReservaHunitDto reserva, DateTime horaCheckIn, DateTime horaCheckOut);

        /// <summary>
        /// Returns a bare Task, so a client learns of failure only through the declared fault, not
        /// through any result value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task InativarReserva(string idReserva);

        /// <summary>
        /// Sends several agrupamentosReferencia in one call together with a period DTO and the
        /// sincronizarTarifas flag; the returned string sequence is the only data the call gives
        /// back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<string>> EnviarQuartosAsync(IEnumerable<string> agrupamentosReferencia, EnviarQuartosHunitPeriodoDto enviarQuartosHunitPeriodo, bool sincronizarTarifas);
    }
}
