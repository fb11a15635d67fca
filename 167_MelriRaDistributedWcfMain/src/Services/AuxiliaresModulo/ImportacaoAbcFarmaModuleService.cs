using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Enum;

using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// The class name does not match the file name; the service is located through its contract
    /// interface.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ImportacaoAbcFarmaModuleService : IImportacaoAbcFarmaModuleService
    {
        private readonly IImportacaoAbcFarmaAppService _importacaoAbcFarmaAppService;

        public ImportacaoAbcFarmaModuleService(IImportacaoAbcFarmaAppService importacaoAbcFarmaAppService)
        {
            _importacaoAbcFarmaAppService = importacaoAbcFarmaAppService;
        }

        /// <summary>
        /// Obtém os dados de inicialização para a importação
        /// </summary>
        /// <returns>Os dados de inicialização para a importação</returns>
        [Permissao(SecurityAction.Demand, Modulo = 79, Direito = (int)DireitoAcessoImportacoesAbcFarma.ImportacoesAbcFarma)]
        public async Task<ImportacaoAbcFarmaDadosDto> ObterDadosInicializacao()
        {
            // Opening the screen only requires the general import right, not the Importar right.
            return await _importacaoAbcFarmaAppService.ObterDadosInicializacao();
        }

        /// <summary>
        /// Importar Arquivo Abc Farma
        /// </summary>
        /// <param name="importacaoAbcFarmaDto">Dados da importação</param>
        /// <returns>Coleção de produtos que não foram importados</returns>
        [Permissao(SecurityAction.Demand, Modulo = 79, Direito = (int)DireitoAcessoImportacoesAbcFarma.Importar)]
        public Task<IEnumerable<HistoricoConsultaDto>> ImportarArquivoAbcFarma(ImportacaoAbcFarmaDto importacaoAbcFarmaDto)
        {
            // The returned collection lists the products that were not imported, so an empty
            // collection means every row went in.
            return _importacaoAbcFarmaAppService.ImportarArquivoAbcFarma(importacaoAbcFarmaDto);
        }

        /// <summary>
        /// Obtém a lista com os últimos históricos de importações
        /// </summary>
        /// <param name="tipoHistoricoConsulta">O tipo de histórico de consulta Abc Farma ou Guia da Farmácia</param>
        [Permissao(SecurityAction.Demand, Modulo = 79, Direito = (int)DireitoAcessoImportacoesAbcFarma.ImportacoesAbcFarma)]
        public Task<IEnumerable<HistoricoConsultaDto>> ObterHistoricosConsulta(TipoHistoricoConsulta tipoHistoricoConsulta)
        {
            // A single method serves both the Abc Farma and the Guia da Farmácia history; the enum
            // argument picks between them.
            return _importacaoAbcFarmaAppService.ObterHistoricosConsulta(tipoHistoricoConsulta);
        }

    }
}
