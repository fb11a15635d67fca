/*
 * Declares a WCF service contract that mirrors the neighbouring import contract operation for
 * operation. It has its own initialization and import DTOs but shares the HistoricoConsultaDto
 * history type and the TipoHistoricoConsulta filter.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IImportacaoGuiaDaFarmaciaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImportacaoGuiaDaFarmaciaDadosDto> ObterDadosInicializacao();
        /// <summary>
        /// Like its counterpart in the sibling contract, the import returns history entries, so
        /// both imports report through the same DTO type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoGuiaDaFarmacia(ImportacaoGuiaDaFarmaciaDto importacaoGuiaDaFarmaciaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta);
    }
}
