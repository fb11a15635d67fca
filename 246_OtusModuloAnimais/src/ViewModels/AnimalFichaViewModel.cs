/*
 * Abstract base for an animal record form that saves an AnimalDto, with derived classes supplying
 * Persistir. Navigation hands over an AnimalViewModel, or an AnimalDto from which one is built.
 * CriarFormulario then builds the form from that view model's Dto.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels
{
    public abstract class AnimalFichaViewModel : FichaBasePersistir<AnimalDto,AnimalViewModel>
    {
        #region Constructors

        protected AnimalFichaViewModel(string titulo) : base(titulo)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set only by OnParametroInformado. CriarFormulario dereferences it, so it is null until
        /// navigation parameters have arrived.
        /// </summary>
        private AnimalViewModel _viewModel;

        #endregion Properties

        #region Methods

        protected abstract override Task<AnimalDto> Persistir(IFormularioEntity formulario);

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Looks the view model up under its type name, "AnimalViewModel". The as-cast gives
            // null for a missing or differently typed entry, which triggers the fallback below.
            _viewModel = navigationParameters[typeof(AnimalViewModel).Name] as AnimalViewModel;

            if (_viewModel == null)
            {
                var animalDto = navigationParameters["AnimalDto"] as AnimalDto;
                _viewModel = new AnimalViewModel(animalDto);
            }

            // The base handler runs after _viewModel is assigned, so anything it starts can
            // already read the view model.
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            Formulario = new AnimalFormulario(_viewModel.Dto, this);
        }

        #endregion Methods
    }
}
