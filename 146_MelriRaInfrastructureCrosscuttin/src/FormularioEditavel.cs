/*
 * Form that holds a view model of type T and builds a DTO from it. The view model is cast to the
 * requested type, and every tab whose view model implements IViewModelDtoBase then updates that
 * object, in tab order.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public abstract class FormularioEditavel<T> : Formulario, IFormularioEditavel
    {
        #region Dto 

        private readonly T _viewModel;

        #endregion

        protected FormularioEditavel(T viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Re-projects the view model of every current tab.
        /// </summary>
        public void RestoreModel()
        {
            foreach (var abas in Abas)
            {
                abas.ViewModel.ProjectedAsViewModel();
            }
        }

        public TDto ToDto<TDto>() where TDto : class
        {
            // If the view model is not a TDto, this is null, and each AtualizarDto receives null
            // by reference and may replace it.
            var dtoTarget = _viewModel as TDto;

            var viewModelsDtoBase = Abas.Where(x => HelperObject.Is<IViewModelDtoBase>(x.ViewModel));

            foreach (var viewModelDtoBase in viewModelsDtoBase)
            {
                ((IViewModelDtoBase)viewModelDtoBase.ViewModel).AtualizarDto(ref dtoTarget);
            }

            return dtoTarget;
        }
    }
}
