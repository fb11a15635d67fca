/*
 * Exposes three WCF operations over GalsazaPro sales synchronization. PesquisarPorData finds
 * VendaSincronizacaoGalsazaProDto records in a date range. Reenfileirar sends chosen records back
 * to the application service. GerarRetroativas runs over a date range and returns a count-like
 * integer from that service. All three declare Modulo 182 and Direito 1. Only the two date-based
 * calls forward the caller's identity.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Application.Main.Factory.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Lifetimes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GestaoSincronizacaoGalsazaProModuleService : IGestaoSincronizacaoGalsazaProModuleService
    {

        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoSincronizacaoGalsazaProAppService _gestaoSincronizacaoGalsazaProAppService;

        public GestaoSincronizacaoGalsazaProModuleService(
            IUsuarioIdentity usuarioIdentity,
            IGestaoSincronizacaoGalsazaProAppService gestaoSincronizacaoGalsazaProAppService
            )
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoSincronizacaoGalsazaProAppService = gestaoSincronizacaoGalsazaProAppService;
        }
        
        /// <summary>
        /// Dates are forwarded as received, with no ordering or bounds check at this layer.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 182, Direito = 1)]
        public async Task<IEnumerable<VendaSincronizacaoGalsazaProDto>> PesquisarPorData(DateTime dataInicial, DateTime dataFinal)
        {
            return await _gestaoSincronizacaoGalsazaProAppService.PesquisarPorData(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous and returns nothing. The records typically come from PesquisarPorData,
        /// although any collection of DTOs is accepted. No user identity is passed with them.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 182, Direito = 1)]
        public void Reenfileirar(IEnumerable<VendaSincronizacaoGalsazaProDto> registros)
        {
            _gestaoSincronizacaoGalsazaProAppService.Reenfileirar(registros);
        }

        /// <summary>
        /// The integer is whatever the application service returns for the range. This method
        /// neither inspects nor adjusts it.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 182, Direito = 1)]
        public async Task<int> GerarRetroativas(DateTime dataInicial, DateTime dataFinal)
        {            
            return await _gestaoSincronizacaoGalsazaProAppService.GerarRetroativas(dataInicial, dataFinal, _usuarioIdentity);
        }
    }
}
