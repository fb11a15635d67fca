using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// A secondary tab of a record's form; it is enabled only while the main tab allows it.
    /// </summary>
    public class AbaAuxiliarViewModelBase : AbaViewModelBase, IAbaDtoViewModelBase, IAbaAuxiliarViewModelBase
    {
        protected AbaAuxiliarViewModelBase(string titulo, string subTitulo, IViewModelDtoBase viewModel)
            : base(titulo, subTitulo, viewModel)
        {
            IsEnabled = true;
        }

        public bool IsEnabled
        {
            get { return GetProperty(() => IsEnabled); }
            set { SetProperty(() => IsEnabled, value); }
        }

        public void Desativar() => IsEnabled = false;

        public void Ativar() => IsEnabled = true;

        /// <summary>
        /// Has the view model write its values into the DTO.
        /// </summary>
        public T ToDto<T>(ref T dto)
        {
            ((IViewModelDtoBase)ViewModel).AtualizarDto(ref dto);
            return dto;
        }
    }
}
