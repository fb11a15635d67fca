/*
 * Routes each electronic service-invoice (NFS-e) operation to one of two implementations, based on
 * the company's server configuration. Every public method reads that configuration again on each
 * call. If the configured NFS-e environment type is Nacional, it delegates to the Nacional
 * service; any other value goes to the V2 service. The class keeps no state besides the three
 * injected dependencies, so calls can come in any order. A change of environment type applies from
 * the next call.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services {
    public class NotaFiscalServicoEletronicaAppService : BaseAppService, INotaFiscalServicoEletronicaAppService {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly INotaFiscalServicoEletronicaV2AppService _notaFiscalServicoEletronicaV2AppService;
        private readonly INotaFiscalServicoEletronicaNacionalAppService _notaFiscalServicoEletronicaNacionalAppService;

        /// <summary>
        /// Only stores the collaborators. No configuration is read until an operation is invoked.
        /// </summary>
        public NotaFiscalServicoEletronicaAppService(
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, INotaFiscalServicoEletronicaV2AppService notaFiscalServicoEletronicaV2AppService, INotaFiscalServicoEletronicaNacionalAppService notaFiscalServicoEletronicaNacionalAppService) {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _notaFiscalServicoEletronicaV2AppService = notaFiscalServicoEletronicaV2AppService;
            _notaFiscalServicoEletronicaNacionalAppService = notaFiscalServicoEletronicaNacionalAppService;
        }

        /// <summary>
        /// The configuration is looked up by the company id string. When the type is Nacional, only
        /// the Nacional service refreshes its component files, so the V2 files are left untouched,
        /// and the reverse also holds.
        /// </summary>
        public void AtualizarArquivosDoComponente(string idEmpresa) {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            if (configuracaoServidor.NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional) {
                _notaFiscalServicoEletronicaNacionalAppService.AtualizarArquivosDoComponente(idEmpresa);
            }
            else {
                _notaFiscalServicoEletronicaV2AppService.AtualizarArquivosDoComponente(idEmpresa);
            }
        }

        public RetornoEnvioNFSeDto GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta, CentroCustoDto centroCusto, IUsuarioIdentity usuarioIdentity) {
            // This lookup uses the overload that takes the whole user identity, unlike the
            // idEmpresa-based lookups in AtualizarArquivosDoComponente and ObterImpresso.
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            if (configuracaoServidor.NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional) {
                return _notaFiscalServicoEletronicaNacionalAppService.GerarNotasFiscaisServico(davOsReferencia, transmitir, planoConta, centroCusto, usuarioIdentity);
            }
            // Reached for every environment type other than Nacional, including any other value
            // added to the enum later.
            return _notaFiscalServicoEletronicaV2AppService.GerarNotasFiscaisServico(davOsReferencia, transmitir, planoConta, centroCusto, usuarioIdentity);
        }

        /// <summary>
        /// The returned bytes come straight from whichever service handles the company's
        /// environment type. Nothing is transformed here.
        /// </summary>
        public byte[] ObterImpresso(MovimentacaoDto dto, string idEmpresa) {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            if (configuracaoServidor.NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional) {
                return _notaFiscalServicoEletronicaNacionalAppService.ObterImpresso(dto, idEmpresa);
            }
            return _notaFiscalServicoEletronicaV2AppService.ObterImpresso(dto, idEmpresa);
        }

        /// <summary>
        /// Contract ids and service items are forwarded as received to the selected implementation.
        /// Its result is returned directly.
        /// </summary>
        public RetornoEnvioNFSeDto GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity) {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            if (configuracaoServidor.NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional) {
                return _notaFiscalServicoEletronicaNacionalAppService.GerarNotasFiscaisServicoContratos(contratos, servicos, usuarioIdentity);
            }
            return _notaFiscalServicoEletronicaV2AppService.GerarNotasFiscaisServicoContratos(contratos, servicos, usuarioIdentity);
        }

        public void ConsultarNotasTomadas(IUsuarioIdentity usuarioIdentity) {
            // The configuration key is taken from usuarioIdentity.IdEmpresa, while the full
            // identity is still passed on to the chosen service.
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            if (configuracaoServidor.NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional) {
                _notaFiscalServicoEletronicaNacionalAppService.ConsultarNotasTomadas(usuarioIdentity);
            }
            else {
                _notaFiscalServicoEletronicaV2AppService.ConsultarNotasTomadas(usuarioIdentity);
            }
        }
    }
}
