/*
 * Declares the WCF contract, marked with ProtectedAttribute, for PafEcf submission. Its operations
 * check the web service, validate a certificate, sign and transmit ReducaoZ text, save and
 * transmit stock files, generate ReducaoZ and stock files, and query pending items and files.
 * Synchronous and task-based signatures are mixed, and all file content is exchanged as strings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IEnvioPafEcfModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<bool> VerificarWebServiceAtivo();

        /// <summary>
        /// Void but not one-way, so the client still waits for the reply and receives an
        /// ApplicationServiceError fault if the operation faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ValidarCertificado();
        
        /// <summary>
        /// Synchronous, unlike TransmitirReducaoZ, so a caller can sign a ReducaoZ string and get
        /// the result without awaiting.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        string AssinarReducaoZ(string reducaoZ);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> TransmitirReducaoZ(string reducaoZ);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> TransmitirReducoesZ(IEnumerable<string> reducaoZ);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarEstoque(bool arquivoMensal, string estoque);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> TransmitirEstoques();

        /// <summary>
        /// Both a crzInicial/crzFinal range and a dataInicial/dataFinal range are sent on every
        /// call, with isPorCrz passed alongside them to the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarArquivoReducaoZ(int crzInicial, int crzFinal, string numeroFabricacao, bool isPorCrz, System.DateTime dataInicial, System.DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> GerarArquivoEstoque(bool arquivoMensal, System.DateTime dataReferencia, ValorEscriturarInventario valorEscriturarInventario);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ConsultarPendencias();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ConsultarArquivos();
    }
}
