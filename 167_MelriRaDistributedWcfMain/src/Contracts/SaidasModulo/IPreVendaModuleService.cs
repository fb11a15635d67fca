/*
 * Declares a WCF service contract over ICrudMovimentacaoService<MovimentacaoDto> whose extra
 * operations each declare ApplicationServiceError as their typed fault. Numbers are handled as
 * long throughout, while ObterPreVendasPorNumero takes a sequence of string ids. Some operations
 * are Task-based and others synchronous, including both of the date-based queries' siblings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IPreVendaModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ProximoNumeroPreVenda();

        /// <summary>
        /// Looks up one record by its long number and returns a single MovimentacaoDto, not a
        /// sequence.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> PesquisarPreVendaAguardandoPorNumeroAsync(long numero);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNaAberturaDia(System.DateTime dataMovimento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MovimentacaoDto> ObterPreVendasPorNumero(IEnumerable<string> idsPreVendasMescladas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNoFechamentoDoDia(System.DateTime dataMovimento);

        /// <summary>
        /// Takes a bool flag and a sequence of long numbers and returns a sequence of
        /// MovimentacaoDto. VerificarExistenciaPreVendaAguardando accepts the same long sequence,
        /// so a caller can run that check first with identical input.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MovimentacaoDto> MesclarPreVendas(bool isPaf, IEnumerable<long> numeroPreVendas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarExistenciaPreVendaAguardando(IEnumerable<long> numeroPreVendas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemPreVendaDto> ObterPreVendasAguardando();
    }
}
