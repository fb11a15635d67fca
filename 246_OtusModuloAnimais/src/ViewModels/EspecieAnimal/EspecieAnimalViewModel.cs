/*
 * Wraps a species DTO for the UI through one Descricao field. ProjectedAsViewModel fills the field
 * from Dto, AtualizarDto copies it back into a DTO it is given, and CriarFormulario builds an
 * EspecieFormulario over the same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Reactive.Subjects;
using System.Windows.Forms;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    public class EspecieAnimalViewModel : ViewModelDtoBase<EspecieAnimalDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public EspecieAnimalViewModel() { }

        public EspecieAnimalViewModel(EspecieAnimalDto dto) : base(dto) { }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // No callback is passed here, unlike the dose view model, so this setter does not
            // itself write Dto.Descricao; only AtualizarDto copies the value out.
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            EspecieAnimalDto especieAnimalDto = dto as EspecieAnimalDto;

            // The as cast yields null for a DTO of any other type; returning here skips both the
            // write and the base call.
            if (HelperObject.IsNull(especieAnimalDto)) return;

            especieAnimalDto.Descricao = Descricao;

            base.AtualizarDto(ref especieAnimalDto);
        }

        public IFormulario CriarFormulario()
        {
            return new EspecieFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Espécies";
        }

        public string ToTituloFicha()
        {
            return "Espécie";
        }
    }
}
