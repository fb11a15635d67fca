/*
 * Serves service invoice (NFS-e) operations over WCF by splitting work between two application
 * services. INotaFiscalServicoAppService handles add, efetivar and update of the movement.
 * INotaFiscalServicoEletronicaAppService handles printing, invoice generation and queries. The
 * generation and print calls are synchronous on that service, so they are wrapped in
 * Task.Factory.StartNew and awaited. Write operations declare Escrita and printing declares
 * Leitura on ModuloMovimentacaoVenda, while ConsultarNotasTomadas carries no attribute.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall gives every request a fresh instance. Each worker task started below therefore
    /// captures only that request's injected services and identity.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class NotaFiscalServicoModuleService : INotaFiscalServicoModuleService
    {
        private readonly INotaFiscalServicoAppService _notaFiscalServicoAppService;
        /// <summary>
        /// Target of the print, generate and consult operations. The movement add, efetivar and
        /// update calls go to the field above.
        /// </summary>
        private readonly INotaFiscalServicoEletronicaAppService _notaFiscalServicoEletronicaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalServicoModuleService(INotaFiscalServicoAppService notaFiscalServicoAppService,
                                                 INotaFiscalServicoEletronicaAppService notaFiscalServicoEletronicaAppService,
                                                 IUsuarioIdentity usuarioIdentity)
        {
            _notaFiscalServicoAppService = notaFiscalServicoAppService;
            _notaFiscalServicoEletronicaAppService = notaFiscalServicoEletronicaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Escrita is declared on the three movement-changing operations and on both generation
        /// operations. Only ObterImpressoAsync declares Leitura.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Escrita)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _notaFiscalServicoAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Escrita)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _notaFiscalServicoAppService.Efetivar(id, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Escrita)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _notaFiscalServicoAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Leitura)]
        public async Task<byte[]> ObterImpressoAsync(MovimentacaoDto dto)
        {
            // The synchronous ObterImpresso call is queued on a task and awaited, and its bytes
            // are returned. Only IdEmpresa is read from the identity, inside the lambda. An
            // exception thrown there surfaces when the task is awaited.
            return await
                  Task.Factory.StartNew(() => _notaFiscalServicoEletronicaAppService.ObterImpresso(dto, _usuarioIdentity.IdEmpresa));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Escrita)]
        public async Task<RetornoEnvioNFSeDto> GerarNotasFiscaisServico(string davOsReferencia,
                                                                        bool transmitir,
                                                                        PlanoContaDto planoConta,
                                                                        CentroCustoDto centroCusto)
        {
            // The transmitir flag, plan of accounts and cost center pass through unchanged to the
            // generator. The call is queued on a task in the same way as the print operation, and
            // the full identity is captured by the lambda.
            return await
                 Task.Factory.StartNew(() =>
                     _notaFiscalServicoEletronicaAppService.GerarNotasFiscaisServico(davOsReferencia, transmitir, planoConta, centroCusto, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Escrita)]
        public async Task<RetornoEnvioNFSeDto> GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos,
                                                                                 IEnumerable<ItemDto> servicos)
        {
            // Both sequences are forwarded as given, and the whole generation runs in one queued
            // task. Empty inputs and mismatched contract and item lists are handled by the
            // application service.
            return await
                 Task.Factory.StartNew(() => _notaFiscalServicoEletronicaAppService.GerarNotasFiscaisServicoContratos(contratos, servicos, _usuarioIdentity));
        }

        public void ConsultarNotasTomadas()
        {
            // Runs synchronously and returns nothing, so the client receives no result from this
            // call. It declares no PermissaoAttribute.
            _notaFiscalServicoEletronicaAppService.ConsultarNotasTomadas(_usuarioIdentity);
        }
    }
}
