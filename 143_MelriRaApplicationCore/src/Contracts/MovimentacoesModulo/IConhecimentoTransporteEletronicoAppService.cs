/*
 * Declares the application-service contract for ConhecimentoTransporteEletronicoDto records. It
 * combines inherited company-scoped lookup, add and update contracts with its own search,
 * transmission, cancellation, correction-letter, print and XML operations. Almost every member
 * requires the acting IUsuarioIdentity. The exceptions are ObterVeiculos,
 * ObterConhecimentosTransporteEletronicoPorReferencia and ObterPessoasCadastro, which are also
 * synchronous. Correction letters travel as CartaCorrecaoCTeDto: Salvar takes and returns one,
 * while TransmitirCceCTe identifies it only by an id string.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    /// <summary>
    /// The four generic base contracts are all closed over ConhecimentoTransporteEletronicoDto,
    /// while IPesquisaAvancadaAppService takes no type argument.
    /// </summary>
    public interface IConhecimentoTransporteEletronicoAppService : IReferenciaEmpresaAppService<ConhecimentoTransporteEletronicoDto>, IAdicionarMovimentacaoEmpresaAppService<ConhecimentoTransporteEletronicoDto>, IAtualizarMovimentacaoEmpresaAppService<ConhecimentoTransporteEletronicoDto>, IReferenciaAtualizarEmpresaAppService<ConhecimentoTransporteEletronicoDto>, IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        Task<PaginaEntityDto> PesquisarAvancadaAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        Task<ConhecimentoTransporteEletronicoDto> TransmitirAsync(ConhecimentoTransporteEletronicoDto cte, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Unlike TransmitirAsync, which receives the whole DTO, cancellation identifies the record
        /// by a reference string and also requires a justificativa text.
        /// </summary>
        Task<ConhecimentoTransporteEletronicoDto> Cancelar(string cteReferencia, string justificativa, IUsuarioIdentity usuarioIdentity);

        Task<CartaCorrecaoCTeDto> Salvar(CartaCorrecaoCTeDto dto, IUsuarioIdentity usuarioIdentity);

        Task<CartaCorrecaoCTeDto> TransmitirCceCTe(string id, IUsuarioIdentity usuarioIdentity);
         
        Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity);

        Task<ImpressaoDFeDto> ObterDacteParaImpressao(string chaveAcesso, IUsuarioIdentity usuarioIdentity);

        Task<string> ObterXmlCteCancelamentoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity);

        Task<ConhecimentoTransporteEletronicoDto> ConsultarSituacao(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity);

        IEnumerable<VeiculoDto> ObterVeiculos(string tomadorReferencia);

        /// <summary>
        /// Returns void rather than a Task, so callers get no result and cannot await it.
        /// </summary>
        void RecriarXml(ConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronicoPorReferencia(IEnumerable<string> idsConhecimentoTransporteEletronico);

        IEnumerable<PessoaDto> ObterPessoasCadastro(IEnumerable<PessoaDto> pessoasDocumento);
    }
}
