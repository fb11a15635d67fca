/*
 * Declares a WCF service contract with the same shape as IRomaneioCargaModuleService but for
 * RomaneioConhecimentoTransporteEletronicoDto. Adding and updating come from IAdicionar and
 * IAtualizar. It adds a reference check on a referenced document id, a history call returning the
 * DTO, a paged search taking PesquisaDto and two reports over a date range and an int situacao. It
 * is marked Protected, and every operation declared here uses ApplicationServiceError as its typed
 * fault.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IRomaneioConhecimentoTransporteEletronicoModuleService :
        IAdicionar<RomaneioConhecimentoTransporteEletronicoDto>,
        IAtualizar<RomaneioConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Takes the referenced id as a plain string and answers only yes or no, so the caller gets
        /// no detail on which record holds the reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(string conhecimentoTransporteEletronicoReferenciado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RomaneioConhecimentoTransporteEletronicoDto AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAsync(
            PesquisaDto pesquisa);

        /// <summary>
        /// Unlike the matching report in IRomaneioCargaModuleService, this one has no vendedor
        /// filter, and situacao is again a raw int code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto> ObterRomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao(
            System.DateTime dataInicial, System.DateTime dataFinal, int situacao);

        /// <summary>
        /// Takes the same three filter parameters as the summary report above, so both can be
        /// called with identical filters to get the summary and the per-city and per-neighbourhood
        /// breakdown.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto>> ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(
            System.DateTime dataInicial, System.DateTime dataFinal, int situacao);
    }
}
