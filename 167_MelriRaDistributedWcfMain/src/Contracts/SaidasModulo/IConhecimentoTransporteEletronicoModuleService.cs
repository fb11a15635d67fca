/*
 * Declares the WCF contract for electronic transport documents. It combines inherited reference,
 * add, update and advanced-search operations with search, transmission, cancellation,
 * correction-letter, printing and XML retrieval calls. Every operation declares
 * ApplicationServiceError as a typed fault the client can catch. Most operations return tasks, but
 * ObterVeiculos and RecriarXml are synchronous.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IConhecimentoTransporteEletronicoModuleService :
        IReferenciaAdicionarService<ConhecimentoTransporteEletronicoDto>,
        IReferenciaAtualizarService<ConhecimentoTransporteEletronicoDto>,
        IAdicionar<ConhecimentoTransporteEletronicoDto>, IAtualizar<ConhecimentoTransporteEletronicoDto>,
        IPesquisaAvancadaService
    {
        /// <summary>
        /// PesquisarAsync and PesquisarAvacadoAsync share the same PesquisaDto input and
        /// PaginaEntityDto result. Clients must use the names exactly as spelled here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAvacadoAsync(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConhecimentoTransporteEletronicoDto> TransmitirAsync(ConhecimentoTransporteEletronicoDto cte);

        /// <summary>
        /// Cancelar returns a Task even though its name has no Async suffix. It identifies the
        /// document by a reference string plus a justification text rather than by a DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConhecimentoTransporteEletronicoDto> Cancelar(string cteReferencia, string justificativa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CartaCorrecaoCTeDto> SalvarAsync(CartaCorrecaoCTeDto dto);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CartaCorrecaoCTeDto> TransmitirCCeCTeAsync(string idCCe);
        
        /// <summary>
        /// WCF requires operation names to be unique only within one contract, so this name can
        /// also appear in ICartaCorrecaoModuleService without a clash.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressaoDFeDto> ObterDacteParaImpressao(string chaveAcesso);
                
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlCteCancelamentoAsync(string chaveAcesso);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConhecimentoTransporteEletronicoDto> ConsultarSituacao(ConhecimentoTransporteEletronicoDto selecionadoDto);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<VeiculoDto> ObterVeiculos(string tomadorReferencia);
        
        /// <summary>
        /// Although it returns void, this is request-reply because IsOneWay is not set, so the
        /// caller waits for completion and can receive the declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RecriarXml(ConhecimentoTransporteEletronicoDto dto);
                
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConhecimentoTransporteEletronicoDto>> ObterConhecimentosTransporteEletronicoPorReferencia(IEnumerable<string> idsConhecimentoTransporteEletronico);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> ObterPessoasCadastroAsync(IEnumerable<PessoaDto> pessoasDocumento);
    }
}
