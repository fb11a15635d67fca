/*
 * Publishes the electronic transport manifest operations as a WCF service. Every operation is a
 * thin pass-through that hands its arguments and the caller's identity to
 * IManifestoEletronicoDocumentoFiscalAppService, then returns whatever that service yields. Any
 * validation, state change or transmission therefore happens in that service. Access is set per
 * operation with Permissao attributes on Modulo 84, using the Inserir, Alterar or Consulta rights.
 * The service holds no state beyond its two injected references and enforces no order between
 * calls such as Adicionar, Transmitir, Encerrar or Cancelar.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Empresas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// As in the sales-document service, PerCall creates one instance per request, but this class
    /// is marked Protected where that one is marked NoProtected.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ManifestoEletronicoDocumentoFiscalModuleService : IManifestoEletronicoDocumentoFiscalModuleService
    {
        private readonly IManifestoEletronicoDocumentoFiscalAppService _manifestoEletronicoDocumentoFiscalAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;


        public ManifestoEletronicoDocumentoFiscalModuleService(IManifestoEletronicoDocumentoFiscalAppService manifestoEletronicoDocumentoFiscalAppService, IUsuarioIdentity usuarioIdentity)
        {
            _manifestoEletronicoDocumentoFiscalAppService = manifestoEletronicoDocumentoFiscalAppService;
            _usuarioIdentity = usuarioIdentity;
        }


        /// <summary>
        /// Creating a manifest needs the Inserir right, while later changes such as AtualizarAsync,
        /// TransmitirAsync and CancelarAsync need Alterar.
        /// </summary>
        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Inserir)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarAsync(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AtualizarAsync(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// This takes no argument, so the app service builds the DTO from the identity alone. It is
        /// guarded by Inserir, the same right as AdicionarAsync.
        /// </summary>
        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Inserir)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> ObterDtoAsync()
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AtualizarDtoAsync(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            // The arguments go identity first and DTO second, the reverse of the other calls in
            // this class.
            return await _manifestoEletronicoDocumentoFiscalAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto)
        {
            // This returns a PaginaEntityDto rather than a manifest DTO, and every search
            // criterion comes from pesquisaDto.
            return await _manifestoEletronicoDocumentoFiscalAppService.Pesquisar(pesquisaDto, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> TransmitirAsync(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.Transmitir(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> CancelarAsync(string mdfeReferencia, string justificativa)
        {
            // Both the manifest reference and the justification text reach the app service without
            // any check at this layer.
            return await _manifestoEletronicoDocumentoFiscalAppService.Cancelar(mdfeReferencia, justificativa, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarCondutor(string mdfeRereferencia, CondutorDto condutor)
        {
            // The parameter name mdfeRereferencia is kept as declared, and it is passed as the
            // manifest reference, the same way mdfeReferencia is passed elsewhere.
            return await _manifestoEletronicoDocumentoFiscalAppService.AdicionarCondutor(mdfeRereferencia, condutor, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public async Task<ImpressaoDFeDto> ObterDamdfeParaImpressao(string chaveAcesso)
        {
            // The two print operations differ only in how they look up the manifest: this one
            // takes chaveAcesso, and the contingency one below takes mdfeReferencia.
            return await _manifestoEletronicoDocumentoFiscalAppService.ObterDamdfeParaImpressao(chaveAcesso, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public async Task<ImpressaoDFeDto> ObterDamdfeParaImpressaoContingencia(string mdfeReferencia)
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.ObterDamdfeParaImpressaoContingencia(mdfeReferencia, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> ConsultarSituacao(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            return await _manifestoEletronicoDocumentoFiscalAppService.ConsultarSituacao(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarPagamento(string mdfeReferencia, PagamentoMdfeDto pagamentoMdfeDto)
        {
            // Unlike the other operations, this one passes only IdEmpresa and NomeUsuario from the
            // identity instead of the whole IUsuarioIdentity object.
            return await _manifestoEletronicoDocumentoFiscalAppService.AdicionarPagamento(mdfeReferencia, pagamentoMdfeDto,_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Alterar)]
        public async Task<ManifestoEletronicoDocumentoFiscalDto> Encerrar(string chaveAcesso, string protocoloAutorizacao)
        {
            // Closing a manifest is keyed by its access key and authorization protocol rather than
            // by the internal reference.
            return await _manifestoEletronicoDocumentoFiscalAppService.Encerrar(chaveAcesso, protocoloAutorizacao, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public void RecriarXml(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            // This operation is synchronous and returns nothing, so callers get no result back
            // from the XML rebuild.
            _manifestoEletronicoDocumentoFiscalAppService.RecriarXml(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 84, Direito = (short)Enums.EDireito.Consulta)]
        public Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiot(ManifestoEletronicoDocumentoFiscalDto dto)
        {
            // The app service's task is returned directly instead of being awaited, so the Result
            // wrapper reaches the caller exactly as produced.
            return  _manifestoEletronicoDocumentoFiscalAppService.GerarCiot(dto,_usuarioIdentity);
        }

        public ManifestoEletronicoDocumentoFiscalDto ObterPorReferenciaAsync(string mdfeReferencia)
        {
            // Unlike every other operation here, this one has no Permissao attribute, and despite
            // its name it is synchronous and returns the DTO directly.
            return  _manifestoEletronicoDocumentoFiscalAppService.ObterPorReferenciaAsync(mdfeReferencia);
        }

    }
}
