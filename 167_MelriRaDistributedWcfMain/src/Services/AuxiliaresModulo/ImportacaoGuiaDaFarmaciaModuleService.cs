/*
 * Exposes WCF operations for importing Guia da Farmácia files: initialization data for the import
 * screen, the file import itself, and consultation history filtered by type. This service injects
 * no caller identity, so none of its application-service calls receives one. Each operation
 * carries a PermissaoAttribute on the ImportacaoGuiaDaFarmacia module.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class ImportacaoGuiaDaFarmaciaModuleService : IImportacaoGuiaDaFarmaciaModuleService
    {
        /// <summary>
        /// The only dependency. Every operation forwards to it.
        /// </summary>
        private readonly IImportacaoGuiaDaFarmaciaAppService _importacaoGuiaDaFarmaciaAppService;

        public ImportacaoGuiaDaFarmaciaModuleService(IImportacaoGuiaDaFarmaciaAppService importacaoGuiaDaFarmaciaAppService)
        {
            _importacaoGuiaDaFarmaciaAppService = importacaoGuiaDaFarmaciaAppService;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.ImportacaoGuiaDaFarmacia, Direito = (int)Acoes.Pesquisar)]
        public async Task<ImportacaoGuiaDaFarmaciaDadosDto> ObterDadosInicializacao()
        {
            // Takes no arguments and passes none. The result does not depend on the caller in this
            // layer.
            return await _importacaoGuiaDaFarmaciaAppService.ObterDadosInicializacao();
        }

        /// <summary>
        /// Declared with the Excluir right, unlike the two Pesquisar operations. The task is
        /// returned without await, so an exception thrown synchronously by the application service
        /// leaves this method directly rather than inside the returned task.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.ImportacaoGuiaDaFarmacia, Direito = (int)Acoes.Excluir)]
        public Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoGuiaDaFarmacia(ImportacaoGuiaDaFarmaciaDto importacaoGuiaDaFarmaciaDto)
        {
            return _importacaoGuiaDaFarmaciaAppService.ImportarArquivoGuiaDaFarmacia(importacaoGuiaDaFarmaciaDto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.ImportacaoGuiaDaFarmacia, Direito = (int)Acoes.Pesquisar)]
        public Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            // The enum value selects which kind of history is read and is forwarded unchanged. As
            // with the import, the task is returned without awaiting it.
            return _importacaoGuiaDaFarmaciaAppService.ObterHistoricosConsulta(tipoHistoricoConsulta);
        }
    }
}
