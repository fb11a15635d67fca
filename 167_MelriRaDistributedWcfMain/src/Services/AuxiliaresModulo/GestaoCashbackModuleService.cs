/*
 * Exposes WCF operations for cashback: a period search for credits, a matching search for debits,
 * and a transfer. Each call gets a new instance, and every operation passes its arguments, plus
 * the injected caller identity as the last argument, to the cashback application service, which
 * does the work. All three operations carry the same PermissaoAttribute, naming the GestaoCashback
 * module and the Pesquisar right.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class GestaoCashbackModuleService : IGestaoCashbackModuleService
    {
        /// <summary>
        /// Caller identity supplied by the constructor. Every application-service call in this
        /// class receives it as its final argument.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoCashbackAppService _gestaoCashbackAppService;

        public GestaoCashbackModuleService(IUsuarioIdentity usuarioIdentity, IGestaoCashbackAppService gestaoCashbackAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoCashbackAppService = gestaoCashbackAppService;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoCashback, Direito = (int)Acoes.Pesquisar)]
        public async Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarCreditosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // The await only unwraps the application service's task. Both dates are passed exactly
            // as received, so any range check or inclusive/exclusive rule lives in the application
            // service.
            return await _gestaoCashbackAppService.PesquisarCreditosCashbackPorPeriodo(dataInicial, dataFinal, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoCashback, Direito = (int)Acoes.Pesquisar)]
        public async Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarDebitosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // Same shape as the credit search, with the same permission, but it calls the debit
            // query.
            return await _gestaoCashbackAppService.PesquisarDebitosCashbackPorPeriodo(dataInicial, dataFinal, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoCashback, Direito = (int)Acoes.Pesquisar)]
        public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
        {
            // Returns nothing, so the client learns of a failed transfer only through an exception
            // raised by the application service. The DTO is forwarded without any null check here.
            _gestaoCashbackAppService.TransferirCashback(transferenciaCashbackDto, _usuarioIdentity);
        }
    }
}
