/*
 * Builds the import form: one ImportacaoAbcFarmaViewModel made from the initialization data and
 * shown in the import tab, followed by a history tab whose view model starts empty and is filled
 * later by the ficha.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class ImportacaoAbcFarmaFormulario : Formulario
    {
        public ImportacaoAbcFarmaFormulario(ImportacaoAbcFarmaDadosDto dto, IConfiguracaoClientService configuracaoClientService)
        {
            ViewModel = new ImportacaoAbcFarmaViewModel(dto, configuracaoClientService);

            AdicionarProjetarAbas
                (
                    new ImportacaoAbcFarmaAbaViewModel(ViewModel),
                    new HistoricoConsultaAbaViewModel(new HistoricoConsultaViewModel())
                );
        }

        public ImportacaoAbcFarmaViewModel ViewModel { get; protected set; }
    }
}
