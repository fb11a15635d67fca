/*
 * Defines the ITENS tab, with an action labeled Exportar..., by passing both texts and the owning
 * view model to AbaAuxiliarViewModelBase; it adds no behavior of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class ItensGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region [ VIEWMODEL ]
        public ItensGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel(IViewModelDtoBase viewModel)
            : base(@"ITENS", @"Exportar...", viewModel) { }
        #endregion
    }
}
