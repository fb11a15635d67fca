/*
 * Declares a WCF service contract whose operations are all Task-based and declare
 * ApplicationServiceError as their typed fault. Most take a string id and return a bare Task, so
 * the caller learns only success or a fault. Others return cancellation options, paged search
 * results, restaurant order items, a period report or remapping DTOs. AplicarRemapeamento takes
 * the same RemapeamentoIfoodDto type that ObterRemapeamento returns, and DesfazerRemapeamento
 * returns the same result type as AplicarRemapeamento.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    /// <summary>
    /// Marked Protected, unlike the NoProtected contracts in this namespace. Any effect of the
    /// marker comes from the code that reads it.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IPedidoIfoodModuleService
    {
        /// <summary>
        /// The three store-level operations take no arguments, and only SincronizarStatusLoja
        /// returns a value, as a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AbrirRestaurante();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<bool> SincronizarStatusLoja();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task FecharRestaurante();

        /// <summary>
        /// Confirmar, Preparar, Despachar and Finalizar each take only the order id and return no
        /// value. The contract itself imposes no call order among them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Confirmar(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Preparar(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Despachar(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Finalizar(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SolicitarEntregador(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task CancelarEntregador(string id);

        /// <summary>
        /// Returns CancelationReasons for an order id. A caller can read them before calling
        /// SolicitarCancelamento, which takes a free-text motivo alongside the int
        /// codigoCancelamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CancelationReasons>> ObterOpcoesCancelamento(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SolicitarCancelamento(string id, string motivo, int codigoCancelamento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task DisponibilizarRetirada(string id);

        /// <summary>
        /// The defaults of 1 and 30 are filled in by the C# compiler at call sites that use this
        /// interface. The message on the wire always carries both values.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> Pesquisar(
            Infrastructure.Crosscutting.Enum.FiltroSituacaoPedidoIfood filtroSituacaoPedidoIfood,
            string informacao,
            short pagina = 1,
            short tamanho = 30);

        /// <summary>
        /// The bool travels with the iFood order id and changes only the input, since the return
        /// type is a sequence of ItemPedidoRestauranteDto either way.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPedidoRestauranteDto>> ObterItensPedidoRestaurante(string idPedidoIfood, bool restauranteImprimirAmbienteProducaoPainelPedido);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AceitarCancelamentoFeitoPeloConsumidor(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task NegarCancelamentoFeitoPeloConsumidor(string id);

        /// <summary>
        /// Accepting the change carries the Address to apply, while
        /// NegarAlteracaoEnderecoFeitoPeloConsumidor takes only the id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AceitarAlteracaoEnderecoFeitoPeloConsumidor(string id, Address endereco);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task NegarAlteracaoEnderecoFeitoPeloConsumidor(string id);

        /// <summary>
        /// The filter is a SituacaoPedidoIfood enum value plus a date range whose inclusiveness the
        /// contract does not state. The DateTime values are serialized with their Kind.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.Relatorios.DocumentosAuxiliaresPorPeriodoDto> PedidoIfoodPorPeriodo(
            Infrastructure.Crosscutting.Enum.SituacaoPedidoIfood situacaoPedidoIfood,
            System.DateTime dataInicial,
            System.DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.PedidosIfood.RemapeamentoIfoodDto> ObterRemapeamento();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.PedidosIfood.ResultadoRemapeamentoIfoodDto> AplicarRemapeamento(Infrastructure.Crosscutting.Dto.PedidosIfood.RemapeamentoIfoodDto remapeamento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.PedidosIfood.ResultadoRemapeamentoIfoodDto> DesfazerRemapeamento();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.PedidosIfood.ResumoRemapeamentoIfoodDto> ObterResumoItemRemapeamento(string codigoDestino, bool menu, string codigoItem);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Infrastructure.Crosscutting.Dto.PedidosIfood.ResumoRemapeamentoIfoodDto> ObterResumoComplementoRemapeamento(string codigo, Infrastructure.Crosscutting.Enum.TipoComplementoIfood tipo);
    }
}
