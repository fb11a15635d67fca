/*
 * Edit-mode form for an animal that sends the form's DTO to the animal service's update call and
 * passes the returned DTO to the selection callback.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Threading.Tasks;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimalFichaAtualizarViewModel : AnimalFichaViewModel
    {
        public readonly IWService _service;

        public AnimalFichaAtualizarViewModel(IWService service) : base("Edição: ")
        {
            _service = service;
        }

        protected override async Task<AnimalDto> Persistir(IFormularioEntity formulario)
        {
            // There is no ?. on formulario here, so a null form throws before any service call.
            var animalDto = await _service.Canal<IAnimalModuleService, Task<AnimalDto>>(service => service.AtualizarAsync(formulario.ToDto<AnimalDto>()));

            SelecaoNavigateParameterCallBack?.CallBack.Invoke(animalDto);

            return animalDto;
        }
    }
}
