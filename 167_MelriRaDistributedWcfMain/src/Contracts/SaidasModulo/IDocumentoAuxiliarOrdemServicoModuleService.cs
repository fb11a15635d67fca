/*
 * Declares the WCF contract for auxiliary service-order documents, built on the inherited movement
 * CRUD operations. It adds order search, image, file and animal-image attachment lookups,
 * attachment-type saving and status changes. Each operation declares ApplicationServiceError as
 * its typed fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    /// <summary>
    /// This contract carries NoProtected where the other contracts in this folder carry Protected;
    /// both attributes come from MelriRa.Distributed.Wcf.Core.Attributes.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IDocumentoAuxiliarOrdemServicoModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> ObterOrdemServico(PesquisaDto pesquisa);

        /// <summary>
        /// ObterImagens and ObterArquivos have the same signature and result type, keyed by a
        /// document reference plus an object reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoObjetoDto>> ObterImagens(string davOsReferencia, string objetoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoObjetoDto>> ObterArquivos(string davOsReferencia, string objetoReferencia);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImagemAnimalDto>> ObterImagensAnimal(string davOsReferencia, string animalReferencia);

        /// <summary>
        /// SalvarTipoAnexo is the only synchronous void operation in this contract. It is
        /// request-reply, so faults still reach the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarTipoAnexo(MovimentacaoDto movimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> AlterarStatusAsync(string movimentacaoReferencia, StatusDocumentoAuxiliarOrdemServicoDto status);
    }
}
