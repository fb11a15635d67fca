/*
 * Declares the WCF contract for delivery handling, covering startup data, new and finalized
 * movements, per-situation delivery lists, status changes, couriers and lookups by delivery
 * number. Every operation declares ApplicationServiceError as its typed fault. Status changes and
 * ProximoNumeroDeliveryRestaurante are synchronous, while the rest return tasks.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IDeliveryModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DeliveryDto> ObterDadosInicializacaoDeliveryAsync(string idPessoa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DeliveryDto> ObterNovaMovimentacaoAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> EfetivarAsync(MovimentacaoDto movimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto movimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EntregaDeliveryDto>> ObterEntregasPorSituacaoAsync(int situacao, PesquisaDto pesquisa);

        /// <summary>
        /// The four Setar operations return void but are request-reply, so callers block until the
        /// service finishes and receive any fault. Each one identifies the movement by
        /// movimentacaoId; two also take the courier, and the cancelled case takes a motivo.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarSaiuEntrega(string movimentacaoId, PessoaDto entregador);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarConcluido(string movimentacaoId, PessoaDto entregador);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarAguardando(string movimentacaoId);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarCancelado(string movimentacaoId, string motivo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AdicionarEntregaAsync(EntregaDeliveryDto entregaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarEntregaAsync(EntregaDeliveryDto entregaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> ObterEntregadoresAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ObterDavPorNumeroEntrega(long numeroEntrega);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ProximoNumeroDeliveryRestaurante();

        /// <summary>
        /// The params modifier only helps code that calls this interface directly, as in
        /// ObterDeliveries(10, 11). On the wire the argument is a single long array, and a call
        /// with no numbers sends an empty array.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EntregaDeliveryDto>> ObterDeliveries(params long[] numeros);
    }
}
