/*
 * Declares a WCF service contract built on ICrudMovimentacaoService<MovimentacaoDto> with four
 * extra operations, each declaring ApplicationServiceError as its typed fault. Three are
 * Task-based and return either raw bytes or a RetornoEnvioNFSeDto, and one is a void request-reply
 * call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface INotaFiscalServicoModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        /// <summary>
        /// The printout comes back as one byte array, so the whole content travels in a single
        /// reply and must fit the binding's configured message size limits.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<byte[]> ObterImpressoAsync(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RetornoEnvioNFSeDto> GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta,
            CentroCustoDto centroCusto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RetornoEnvioNFSeDto> GerarNotasFiscaisServicoContratos(IEnumerable<string> contratos
            , IEnumerable<ItemDto> servicos);

        /// <summary>
        /// Takes no input and returns nothing, yet as a request-reply operation the caller still
        /// waits until it finishes or faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ConsultarNotasTomadas();
    }
}
