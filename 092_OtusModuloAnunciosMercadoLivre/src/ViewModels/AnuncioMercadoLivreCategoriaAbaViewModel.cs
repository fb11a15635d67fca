/*
 * Adds no behavior of its own. It passes the fixed strings "Categoria" and "Atributos
 * específicos", plus the given view model, to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Reactive.Disposables;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreCategoriaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioMercadoLivreCategoriaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Categoria", "Atributos específicos", viewModel)
        {
        }
    }
}
