/*
 * Declares the promotion WCF contract. It combines the inherited CRUD, hybrid, active and inactive
 * search, add, update, reference and product-service update contracts with three promotion
 * operations. Promotional price calculation takes a filter and yields item DTOs, while the two
 * lookups take a promotion reference and return one PromocaoDto. All three return Tasks and name
 * ApplicationServiceError as their fault type.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Paralelo;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface IPromocaoModuleService : ICrudService<PromocaoDto>,
                                              IHybridService<PromocaoDto>,
                                              IPesquisarAtivos,
                                              IAtualizar<PromocaoDto>,
                                              IPesquisarInativos,
                                              IAdicionar<PromocaoDto>,
                                              IReferenciaAtualizarService<PromocaoDto>,
                                              IAtualizarDtoComProdutoServicoService<PromocaoDto>
    {
        #region Service

        /// <summary>
        /// Returns per-item DTOs computed from the filter rather than a whole promotion.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPromocaoDto>> CalcularPrecoPromocionalAsync(FiltroPromocaoDto filtroPromocaoDto);

        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<PromocaoDto> ObterPromocao(string promocaoReferencia);

        /// <summary>
        /// Uses the same input and output types as ObterPromocao.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<PromocaoDto> ObterPeriodoPromocao(string promocaoReferencia);

        #endregion
    }
}
