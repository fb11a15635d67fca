/*
 * Exposes three delivery reports over WCF, and each one declares the Execucao right on the
 * delivery-report module. Every application-service call returns its list synchronously, so each
 * operation wraps the call in Task.Factory.StartNew and hands the caller the resulting task. The
 * identity injected in the constructor is passed as the last argument each time.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request a fresh instance, so the fields captured by each StartNew lambda
    /// belong to that request alone.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class DeliveryRelatorioModuleService : IDeliveryRelatorioModuleService
    {
        private readonly IDeliveryRelatorioAppService _deliveryRelatorioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DeliveryRelatorioModuleService(IDeliveryRelatorioAppService deliveryRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _deliveryRelatorioAppService = deliveryRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Servicos_Delivery_RelatoriosDelivery, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<EntregaPorEntregadorDto>> ObterEntregasPorEntregador(bool consolidado, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // The argument order differs from the other two reports: consolidado and
            // pessoaReferencia come before the dates, and the service receives them in that same
            // order.
            return Task<IEnumerable<EntregaPorEntregadorDto>>.Factory.StartNew(() =>
            {
                return _deliveryRelatorioAppService.ObterEntregasPorEntregador(consolidado, pessoaReferencia, dataInicial, dataFinal, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Servicos_Delivery_RelatoriosDelivery, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<ItemMovimentadoDto>> ObterItensLancadosNoDelivery(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao)
        {
            // situacao is passed through as received; nothing here checks it, so a null value
            // reaches the application service unchanged.
            return Task<IEnumerable<ItemMovimentadoDto>>.Factory.StartNew(() =>
            {
                return _deliveryRelatorioAppService.ObterItensLancadosNoDelivery(dataInicial, dataFinal, consolidado, situacao, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Servicos_Delivery_RelatoriosDelivery, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<ItemEntregaProgramadaDto>> ObterItensPorAmbienteProducao(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao)
        {
            return Task<IEnumerable<ItemEntregaProgramadaDto>>.Factory.StartNew(() =>
            {
                // Takes the same four arguments as ObterItensLancadosNoDelivery but calls a
                // different service method, which yields ItemEntregaProgramadaDto items.
                return _deliveryRelatorioAppService.ObterItensPorAmbienteProducao(dataInicial, dataFinal, consolidado, situacao, _usuarioIdentity);
            });
        }
    }
}
