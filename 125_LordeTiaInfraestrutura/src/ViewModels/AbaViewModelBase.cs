/*
 * Describes one tab that wraps a view model: the title and color are fixed at construction,
 * validity is read live from the wrapped view model, and Ativo is a bindable flag that raises
 * change notifications.
 */
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Infraestrutura.ViewModels
{
    public class AbaViewModelBase : BindableBase
    {
        protected AbaViewModelBase(string titulo, IViewModelBase viewModel)
        {
            Titulo = titulo;
            ViewModel = viewModel;
            Cor = viewModel.Cor;
        }

        public string Titulo { get; }
        public IViewModelBase ViewModel { get; }
        public ICor Cor { get; }
        public bool Valido => ViewModel.Valido;

        public bool Ativo
        {
            get => GetProperty(() => Ativo);
            set => SetProperty(() => Ativo, value);
        }
    }
}
