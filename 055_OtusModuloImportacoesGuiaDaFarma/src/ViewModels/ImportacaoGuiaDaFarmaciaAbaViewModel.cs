/*
 * Tab wrapper titled IMPORTAÇÃO GUIA DA FARMÁCIA that hosts the import form's view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Auxiliares.NCMNBSCEST;
using MelriRa.Application.Main.Dto.Auxiliares.NCMNBSCEST.Enums;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.ViewModels
{
    public class ImportacaoGuiaDaFarmaciaAbaViewModel : AbaViewModelBase
    {
        /// <summary>
        /// The parameter is typed as ImportacaoGuiaDaFarmaciaViewModel rather than IViewModelBase,
        /// so this tab can only show the import view model.
        /// </summary>
        public ImportacaoGuiaDaFarmaciaAbaViewModel(ImportacaoGuiaDaFarmaciaViewModel viewModel)
            : base("IMPORTAÇÃO GUIA DA FARMÁCIA", "Importar produtos Guia da farmácia", viewModel)
        {
        }
    }
}
