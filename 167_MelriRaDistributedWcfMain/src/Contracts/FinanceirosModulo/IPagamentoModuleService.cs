/*
 * Declares the WCF service contract for payments, merging search, add, update, reference, total
 * and quitação operations from its base interfaces, typed on PagamentoDto where they are generic.
 * It adds task-based attachment lookups by pagamentoReferencia, a synchronous save of an
 * attachment list carried in a PagamentoRecebimentoDto, the pending payments of one person, and
 * RenegociarAsync.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IPagamentoModuleService : IPesquisaAtivosInativosCustom, IAdicionar<PagamentoDto>, IAtualizar<PagamentoDto>,
        IReferenciaAdicionarService<PagamentoDto>, IReferenciaAtualizarService<PagamentoDto>, IPesquisaAvancadaService, IPagamentoRecebimentoTotalService, 
        IPagamentoRecebimentoQuitacaoService<PagamentoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string pagamentoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string pagamentoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarAnexosLista(PagamentoRecebimentoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PagamentoDto> ObterPendentes(string pessoaReferencia);

        /// <summary>
        /// Returns void rather than a Task, so it runs as an ordinary synchronous request-reply
        /// operation. The caller blocks until it finishes or faults with ApplicationServiceError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RenegociarAsync(PagamentoDto dto);
    }
}
