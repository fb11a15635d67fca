/*
 * Form for one RacaAnimalDto, built in the constructor with a single main tab that wraps a
 * RacaAnimalViewModel over the same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacaAnimalFormulario : FormularioEntity<RacaAnimalDto>
    {
        public RacaAnimalFormulario(RacaAnimalDto dto)
            : base(dto)
        {
            CriarAbas();
        }
        private void CriarAbas()
        {
            this.AdicionarProjetarAbas(new RacaAnimalAbaViewModel(new RacaAnimalViewModel(Dto)));
        }
    }
}
