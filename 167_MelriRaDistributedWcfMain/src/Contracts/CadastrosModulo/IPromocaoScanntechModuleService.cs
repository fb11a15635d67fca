/*
 * Declares the WCF contract for Scanntech promotions. It merges the inherited CRUD, hybrid,
 * search, add, update and reference contracts with operations for fetching one promotion and sales
 * and synchronization reports over date ranges. It also adds two parameterless operations that
 * return no data. Every operation here returns a Task and names ApplicationServiceError as its
 * fault type.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Paralelo;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface IPromocaoScanntechModuleService : ICrudService<PromocaoScanntechDto>,
                                                       IHybridService<PromocaoScanntechDto>,
                                                       IPesquisarAtivos,
                                                       IAtualizar<PromocaoScanntechDto>,
                                                       IPesquisarInativos,
                                                       IAdicionar<PromocaoScanntechDto>,
                                                       IReferenciaAtualizarService<PromocaoScanntechDto>
    {
        #region Service

        /// <summary>
        /// Looks up one promotion by its reference string.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<PromocaoScanntechDto> ObterPromocaoScanntech(string promocaoScanntechReferencia);

        /// <summary>
        /// Returns a Task with no result, so the caller learns only of completion or an
        /// ApplicationServiceError fault.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task ObterPromocoesScanntech();

        /// <summary>
        /// The two item reports share the date range and consolidado flag. They differ only in the
        /// last filter: a Scanntech promotion id here, and a product-service reference in the next
        /// operation.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPromocaoScanntechRelatorioDto>> ObterItensVendidosComPromocaoScanntech(System.DateTime dataInicial, System.DateTime dataFinal, bool consolidado, string idPromocaoScanntech);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPromocaoScanntechRelatorioDto>> ObterItensVendidosComPromocaoScanntechPorProduto(System.DateTime dataInicial, System.DateTime dataFinal, bool consolidado, string produtoServicoReferencia);

        /// <summary>
        /// Takes only a date range and returns promotion-level report DTOs rather than item rows.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PromocaoScanntechRelatorioDto>> ObterMovimentacoesSincronizadas(System.DateTime dataInicial, System.DateTime dataFinal);

        /// <summary>
        /// Like ObterPromocoesScanntech, it takes no input and reports only completion or a fault.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task RemoverPromocoesScanntech();

        #endregion
    }
}
