using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// The main tab of a record's form, whose view model holds the record itself.
    /// </summary>
    public class AbaPrincipalViewModelBase : AbaViewModelBase, IAbaDtoViewModelBase
    {
        protected AbaPrincipalViewModelBase(string titulo, string subTitulo, IViewModelPrincipal viewModel)
            : base(titulo, subTitulo, viewModel)
        {
        }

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
