/*
 * Defines the auxiliary tab for alternative barcodes, passing a fixed title and description plus
 * the given view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.ProdutosServicos.ViewModels.CodigosBarrasAlternativos
{
    public class CodigoBarrasAlternativoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CodigoBarrasAlternativoAbaViewModel(IViewModelDtoBase viewModel) : base("CÓDIGOS DE BARRAS", "Códigos de barras alternativos", viewModel)
        {
        }
    }
}
