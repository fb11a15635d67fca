using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// A tab of a form: its header (title, subtitle and number) and the view model it shows.
    /// </summary>
    public class AbaViewModelBase : BindableBase, IAbaViewModelBase
    {
        protected AbaViewModelBase(string titulo, string subTitulo, IViewModelBase viewModel)
        {
            Titulo = titulo;
            SubTitulo = subTitulo;
            ViewModel = viewModel;
        }

        public string Titulo { get; }

        public string SubTitulo { get; }

        public IViewModelBase ViewModel { get; }

        public short? Numero
        {
            get { return GetProperty(() => Numero); }
            private set { SetProperty(() => Numero, value); }
        }

        /// <summary>
        /// Read live from the view model.
        /// </summary>
        public virtual bool Valido => ViewModel.Valido;

        public IAbaViewModelBase SetarNumero(short numero)
        {
            Numero = numero;
            return this;
        }

        /// <summary>
        /// Disposes the view model with the tab.
        /// </summary>
        public virtual void Dispose()
        {
            ViewModel?.Dispose();
        }
    }
}
