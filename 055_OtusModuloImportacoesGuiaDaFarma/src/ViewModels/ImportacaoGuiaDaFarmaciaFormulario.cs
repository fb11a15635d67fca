/*
 * Form for the import screen. It builds the import view model from the initialization DTO and the
 * client configuration service. It then adds two tabs: the import tab over that view model, and a
 * history tab over an empty HistoricoConsultaViewModel that the ficha fills later.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.ViewModels
{
    public class ImportacaoGuiaDaFarmaciaFormulario : Formulario
    {
        public ImportacaoGuiaDaFarmaciaFormulario(ImportacaoGuiaDaFarmaciaDadosDto dto, IConfiguracaoClientService configuracaoClientService)
        {
            ViewModel = new ImportacaoGuiaDaFarmaciaViewModel(dto, configuracaoClientService);
            AdicionarProjetarAbas(new ImportacaoGuiaDaFarmaciaAbaViewModel(ViewModel), new HistoricoConsultaAbaViewModel(new HistoricoConsultaViewModel()));
        }

        public ImportacaoGuiaDaFarmaciaViewModel ViewModel { get; protected set; }
    }
}
