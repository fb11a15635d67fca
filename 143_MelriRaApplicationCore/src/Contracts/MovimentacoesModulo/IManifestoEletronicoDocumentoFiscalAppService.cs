/*
 * Declares the contract for ManifestoEletronicoDocumentoFiscalDto records, inheriting
 * company-scoped reference lookup and add or update contracts. It adds search, transmission,
 * cancellation, conductor and payment additions, closing, print and GerarCiot. Records are
 * identified in different ways: mdfeReferencia for cancellation, conductors, payments and
 * contingency print, and chaveAcesso with protocoloAutorizacao for Encerrar. GerarCiot is the only
 * member that wraps its response DTO in a Result.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IManifestoEletronicoDocumentoFiscalAppService : IReferenciaEmpresaAppService<ManifestoEletronicoDocumentoFiscalDto>, IReferenciaAtualizarEmpresaAppService<ManifestoEletronicoDocumentoFiscalDto>, IAdicionarEmpresaAppService<ManifestoEletronicoDocumentoFiscalDto>, IAtualizarEmpresaAppService<ManifestoEletronicoDocumentoFiscalDto>
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        Task<ManifestoEletronicoDocumentoFiscalDto> Transmitir(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity);

        Task<ManifestoEletronicoDocumentoFiscalDto> Cancelar(string mdfeReferencia, string justificativa, IUsuarioIdentity usuarioIdentity);

        Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarCondutor(string mdfeReferencia, CondutorDto condutor, IUsuarioIdentity usuarioIdentity);

        Task<ImpressaoDFeDto> ObterDamdfeParaImpressao(string chaveAcesso, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Unlike ObterDamdfeParaImpressao, which takes a chaveAcesso, the contingency variant
        /// locates the record by mdfeReferencia.
        /// </summary>
        Task<ImpressaoDFeDto> ObterDamdfeParaImpressaoContingencia(string mdfeReferencia, IUsuarioIdentity usuarioIdentity);

        Task<ManifestoEletronicoDocumentoFiscalDto> ConsultarSituacao(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Receives idEmpresa and nomeUsuario strings instead of an IUsuarioIdentity.
        /// </summary>
        Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarPagamento(string mdfeReferencia, PagamentoMdfeDto pagamentoMdfeDto, string idEmpresa, string nomeUsuario);

        Task<ManifestoEletronicoDocumentoFiscalDto> Encerrar(string chaveAcesso, string protocoloAutorizacao, IUsuarioIdentity usuarioIdentity);

        void RecriarXml(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity);

        Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiot(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns the DTO directly rather than a Task, so callers cannot await it.
        /// </summary>
        ManifestoEletronicoDocumentoFiscalDto ObterPorReferenciaAsync(string mdfeReferencia);
    }
}
