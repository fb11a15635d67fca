/*
 * Declares the WCF contract for returns. It adds credit generation, cancellation, stock
 * adjustments, period queries and item-balance lookups to the inherited add, update and
 * active/inactive search operations. Every operation is task-based and declares
 * ApplicationServiceError as its typed fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IDevolucaoModuleService : IAdicionar<DevolucaoDto>, IAtualizar<DevolucaoDto>, IPesquisaAtivosInativosCustom
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DevolucaoDto> GerarCredito(DevolucaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DevolucaoDto> Cancelar(string dtoId);

        /// <summary>
        /// The same DTO input serves both the regular case and the cancellation case, which the
        /// caller chooses through the isCancelamento flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DevolucaoDto> AdicionarAjusteEstoqueMei(DevolucaoDto dto, bool isCancelamento);

        /// <summary>
        /// The period bounds, an optional-looking person reference and a TipoDevolucaoPesquisa
        /// value all travel as separate parameters rather than in a PesquisaDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DevolucaoDto>> DevolucoesPorPeriodo(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, TipoDevolucaoPesquisa tipoDevolucao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemDevolucaoMovimentacaoDto>> ObterMovimentacoesPorProdutoDevolucao(string pessoaReferencia, IEnumerable<ProdutoServicoEmpresaDto> produtos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DevolucaoDto> AjustarEstoqueDevolucaoDav(DevolucaoDto dto);

        /// <summary>
        /// Takes several movement references together with the current devolucaoId and returns
        /// ItemDevolucaoDto entries for them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemDevolucaoDto>> ObterSaldoItensDevolucao(IEnumerable<string> movimentacoesReferencia, string devolucaoId);
    }
}
