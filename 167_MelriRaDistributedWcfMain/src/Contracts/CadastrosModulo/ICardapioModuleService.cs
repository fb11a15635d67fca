/*
 * Declares the WCF service contract for CardapioDto records. Beyond the inherited generic
 * operations, it reads and saves an ordering made of ItemOrdemCardapioDto items, adds three
 * task-based operations whose names end in Ifood, and returns CardapioRelatorioDto rows filtered
 * by an item reference. Every added operation lists ApplicationServiceError as its fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Core.Cadastros.Cardapios.Interfaces;
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using Application.Core.Cadastros.Cardapios;
    using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContract]
    [ProtectedAttribute]
    public interface ICardapioModuleService : ICrudService<CardapioDto>, IHybridService<CardapioDto>, IPesquisarAtivos, IAtualizar<CardapioDto>, IPesquisarInativos, IAdicionar<CardapioDto>, IReferenciaAtualizarService<CardapioDto>, IReferenciaAdicionarService<CardapioDto>
    {
        /// <summary>
        /// The save takes the same ItemOrdemCardapioDto type that ObterOrdemCardapio returns, so an
        /// ordering read back can be changed and sent straight to this operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarOrdemCardapio(IEnumerable<ItemOrdemCardapioDto> itens);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemOrdemCardapioDto> ObterOrdemCardapio();

        /// <summary>
        /// For task-returning methods WCF drops the Async suffix when naming the operation, so on
        /// the wire this one and the next two appear without it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task EnviarCardapioIfoodAsync(string cardapioReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarPrecosIfoodAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ExcluirProdutosIfoodAsync();
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CardapioRelatorioDto>> ObterCardapiosRelatorio(string itemReferencia);
    }
}
