/*
 * Declares a WCF service contract for importing an external file in three calls: fetch
 * initialization data, submit the import DTO, and list history entries filtered by a
 * TipoHistoricoConsulta value.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IImportacaoAbcFarmaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImportacaoAbcFarmaDadosDto> ObterDadosInicializacao();
        /// <summary>
        /// The import returns the same history DTO type that ObterHistoricosConsulta yields, rather
        /// than a status value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoAbcFarma(ImportacaoAbcFarmaDto importacaoAbcFarmaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta);
    }
}
