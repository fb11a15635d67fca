/*
 * Add-mode form for an animal. It reads an optional owner and animal view model from the
 * navigation parameters, then builds the form around either a fresh DTO for that owner or the DTO
 * it was given. On save, it sends the DTO to the animal service's add call and reports the result
 * through the selection callback.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using System;
using System.Threading.Tasks;

namespace Otus.Modulo.Animais.ViewModels
{
    public class  AnimalFichaAdicionarViewModel : AnimalFichaViewModel
    {
        private PessoaDto _pessoaDto;
        private AnimalViewModel _viewModel;
        private  readonly IWService _service;

        public AnimalFichaAdicionarViewModel(IWService service) : base("Inclusão: ")
        {
            _service = service;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as casts leave the fields null when a key holds some other type.
            _pessoaDto = navigationParameters["PessoaDto"] as PessoaDto;
            _viewModel = navigationParameters["AnimalViewModel"] as AnimalViewModel;

            // When no AnimalViewModel was passed, a new one is added to the parameters before the
            // base sees them; _viewModel itself stays null.
            if (_viewModel == null)
                navigationParameters.Add("AnimalViewModel", new AnimalViewModel());

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // With an owner, a new AnimalDto is built that carries that owner plus the species and
            // breed lists from the passed view model. Without one, the passed DTO is edited as is.
            if (_pessoaDto.IsNotNull())
            {
                Titulo = "Pet";

                Formulario = new AnimalFormulario(new AnimalDto
                {
                    Proprietario = _pessoaDto,
                    EspeciesAnimais = _viewModel.Dto.EspeciesAnimais,
                    RacasAnimais = _viewModel.Dto.RacasAnimais,
                }, this);
            }
            else
            {
                Formulario = new AnimalFormulario(_viewModel.Dto, this);
            }
        }

        protected override async Task<AnimalDto> Persistir(IFormularioEntity formulario)
        {
            // The ?. means a null form sends null to AdicionarAsync.
            var animalDto = await _service.Canal<IAnimalModuleService, Task<AnimalDto>>(service => service.AdicionarAsync(formulario?.ToDto<AnimalDto>()));

            // The callback gets the saved DTO returned by the service, not the one that was sent,
            // and is skipped when no callback holder is set.
            SelecaoNavigateParameterCallBack?.CallBack.Invoke(animalDto);

            return animalDto;
        }
    }
}
