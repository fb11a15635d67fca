/*
 * Extends the shared hybrid, active-search, update and reference-update contracts for
 * ComposicaoMontagemDto with three more operations. Two are period queries taking a start and end
 * date, and one is a parameterless call returning price formation data.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IComposicaoModuleService : IHybridService<ComposicaoMontagemDto>, IPesquisarAtivos, IAtualizar<ComposicaoMontagemDto>, IReferenciaAtualizarService<ComposicaoMontagemDto>
    {
        /// <summary>
        /// Every operation here declares a FaultContract for ApplicationServiceError. A WCF client
        /// can therefore catch failures as FaultException&lt;ApplicationServiceError&gt; with that
        /// detail instead of a generic fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HistoricoMontagemDesmontagemComposicaoDto> ObterMontagensDesmontagens(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesUtilizadosPorPeriodo(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<FormacaoPrecovendaDto> AtualizarPrecoCustoTodasComposicao();
    }
}
