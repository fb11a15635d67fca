/*
 * Declares the WCF contract for delivery control records, adding search, history,
 * delivery-registration and period or product queries to the inherited add and update operations.
 * Each operation can fail with a typed ApplicationServiceError fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IControleEntregaModuleService : IAtualizar<ControleEntregaDto>, IAdicionar<ControleEntregaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto);

        /// <summary>
        /// AdicionarHistorico and AdicionarRegistroEntrega are synchronous and return a whole
        /// ControleEntregaDto rather than the item that was added.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ControleEntregaDto AdicionarHistorico(ControleEntregaHistoricoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ControleEntregaDto AdicionarRegistroEntrega(RegistroEntregaDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> VerificarMovimentacaoEmOutroControleDeEntrega(string movimentacaoId);

        /// <summary>
        /// The period is passed as two DateTime values together with the consolidado flag and a
        /// CodigoDescricaoDto situacao. The contract does not say whether either bound is
        /// inclusive.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ControleEntregaDto>> ObterControlesEntregaPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ControleEntregaPorProdutoDto>> ObterControlesEntregaPorProduto(DateTime dataInicial, DateTime dataFinal, string produtoEmpresaReferencia);
    }
}
