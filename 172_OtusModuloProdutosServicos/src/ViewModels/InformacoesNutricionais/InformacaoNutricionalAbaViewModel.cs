/*
 * Declares the nutritional-information tab, which hands its two caption strings and the wrapped
 * principal view model to the shared tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    public class InformacaoNutricionalAbaViewModel : AbaPrincipalViewModelBase
    {
        public InformacaoNutricionalAbaViewModel(IViewModelPrincipal viewModel) : base("Inf. nutricional", "Etiqueta de balança", viewModel)
        {
        }

    }
}
