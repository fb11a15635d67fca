/*
 * Gives WCF callers three operations over transport operation identifier codes:
 * PesquisarPorDataInclusao, Cancelar and Encerrar. Each is a thin pass-through to the injected
 * application service. It adds the current user's identity as the last argument. Results come back
 * untouched, including the Result wrappers around the PefCancelamentoResponseDto and
 * PefEncerramentoResponseDto responses. PerCall instancing means a new instance, with its own
 * injected fields, serves each request.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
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
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GestaoCodigoIdentificadorOperacaoTransporteModuleService : IGestaoCodigoIdentificadorOperacaoTransporteModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoCodigoIdentificadorOperacaoTransporteAppService _gestaoCodigoIdentificadorOperacaoTransporteAppService;

        public GestaoCodigoIdentificadorOperacaoTransporteModuleService(
            IUsuarioIdentity usuarioIdentity,
            IGestaoCodigoIdentificadorOperacaoTransporteAppService gestaoCodigoIdentificadorOperacaoTransporteAppService
            )
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoCodigoIdentificadorOperacaoTransporteAppService = gestaoCodigoIdentificadorOperacaoTransporteAppService;
        }

        /// <summary>
        /// Both dates are passed as given. This layer does not check that dataInicial precedes
        /// dataFinal, and it does not touch their time components. Any rules about the range live
        /// in the application service.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 175, Direito = 1)]
        public async Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _gestaoCodigoIdentificadorOperacaoTransporteAppService.PesquisarPorDataInclusao(dataInicial, dataFinal, _usuarioIdentity);
        }
        
         /// <summary>
         /// All three operations declare the same pair, Modulo 175 and Direito 1. The reference and
         /// motivo strings are forwarded without any check here. Whatever Result the application
         /// service builds is returned as is.
         /// </summary>
         [Permissao(Action = SecurityAction.Demand, Modulo = 175, Direito = 1)]
        public async Task<Result<PefCancelamentoResponseDto>> Cancelar(string codigoIdentificadorOperacaoTransporteReferencia, string motivo)
        {
            return await _gestaoCodigoIdentificadorOperacaoTransporteAppService.Cancelar(codigoIdentificadorOperacaoTransporteReferencia, motivo, _usuarioIdentity);
        }

        /// <summary>
        /// The reference travels separately from the PefEncerramentoRequestDto. Both go to the
        /// application service together with the caller's identity.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 175, Direito = 1)]
        public async Task<Result<PefEncerramentoResponseDto>> Encerrar(string codigoIdentificadorOperacaoTransporteReferencia, PefEncerramentoRequestDto dto)
        {
            return await _gestaoCodigoIdentificadorOperacaoTransporteAppService.Encerrar(codigoIdentificadorOperacaoTransporteReferencia, dto, _usuarioIdentity);
        }

    }
}
