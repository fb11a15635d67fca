/*
 * Declares a WCF service contract that takes adding and updating RomaneioCargaDto from IAdicionar
 * and IAtualizar. It adds a reference check, a history call that returns a RomaneioCargaDto, a
 * paged search taking PesquisaDto and two date-range reports. It is marked Protected, and every
 * operation declared here uses ApplicationServiceError as its typed fault.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IRomaneioCargaModuleService :
        IAdicionar<RomaneioCargaDto>,
        IAtualizar<RomaneioCargaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool IsMovimentacaoReferenciadaAnteriormente(string movimentacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RomaneioCargaDto AdicionarHistorico(HistoricoRomaneioCargaDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAsync(
            PesquisaDto pesquisa);

        /// <summary>
        /// situacao is passed as a raw int rather than an enum, so the caller must send a code the
        /// service recognises. The contract does not say whether the date bounds are inclusive.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RomaneioCargaResumoRelatorioDto> ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(
            System.DateTime dataInicial, System.DateTime dataFinal, string vendedorReferencia, int situacao);

        /// <summary>
        /// Uses the same date range and int situacao as the report above but has no vendedor
        /// filter, and it returns a sequence rather than one summary DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RomaneioCargaRelatorioPorCidadeBairroDto>> ObterRomaneiosCargaPorCidadeEBairro(
            System.DateTime dataInicial, System.DateTime dataFinal, int situacao); 
    }
}
