/*
 * Principal view model for one RacaAnimalDto with a single editable Descricao:
 * ProjectedAsViewModel copies it from Dto and AtualizarDto writes it back. Through
 * IViewModelPrincipal it also builds the RacaAnimalFormulario and supplies fixed titles for the
 * list and the form.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacaAnimalViewModel : ViewModelDtoBase<RacaAnimalDto>, IViewModelPrincipal
    {
        public RacaAnimalViewModel()
        {
        }

        public RacaAnimalViewModel(RacaAnimalDto dto)
            : base(dto)
        {
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as RacaAnimalDto;
            // Any dto that is not a RacaAnimalDto is left untouched and the base is not called.
            if (tipoDto.IsNull()) { return; }
            tipoDto.Descricao = Descricao;
            base.AtualizarDto(ref tipoDto);
        }

        public IFormulario CriarFormulario()
        {
            return new RacaAnimalFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Raças pets";
        }

        public string ToTituloFicha()
        {
            return "Raça pet";
        }
    }
}
