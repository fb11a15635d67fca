/*
 * Puts the print view model in a main tab titled "Imprimir" with the subtitle "Termos e folhas",
 * passing the view model on to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ImprimirLivroMovimentacaoCombustivelAbaViewModel : AbaPrincipalViewModelBase
    {
        public ImprimirLivroMovimentacaoCombustivelAbaViewModel(ImprimirLivroMovimentacaoCombustivelViewModel imprimirLivroMovimentacaoCombustivelViewModel) 
            : base("Imprimir", "Termos e folhas", imprimirLivroMovimentacaoCombustivelViewModel)
        {
        }
    }
}
