/*
 * Declares a WCF service contract that adds seven operations over FolhaDto and VolumeDto values to
 * the four interfaces it extends. Five return a Task and two return bool directly; WCF accepts
 * both shapes in one contract, and each is a request-reply call. Each one declares
 * ApplicationServiceError as a typed fault, so a failure the service sends as that fault reaches
 * the client as FaultException<ApplicationServiceError>.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface ILivroMovimentacaoCombustivelModuleService : IHybridService<FolhaDto>,
                                                                  IPesquisarAtivos,
                                                                  IAtualizar<FolhaDto>,
                                                                  IPesquisarInativos
    {
        /// <summary>
        /// A plain Task carries no value back, so the caller learns only that the call completed or
        /// failed with the declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Gravar(VolumeDto volume);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<VolumeDto> Obter(DateTime data);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<FolhaDto>> GerarFolhas(VolumeDto volumeInicialDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(DateTime data);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<FolhaDto>> ObterFolhas(DateTime data, string produtoServicoEmpresaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Desativar(DateTime data, bool desativarPosteriores);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool ExisteFolhaPosterior(DateTime data);
    }
}
