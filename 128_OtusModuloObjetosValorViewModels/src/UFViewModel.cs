/*
 * Wraps a UFDto as a view model exposing Nome and Sigla, both copied from Dto by
 * ProjectedAsViewModel and both stored through GetProperty/SetProperty.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class UFViewModel : ViewModelDtoBase<UFDto>, IViewModelTitulo
    {
        public UFViewModel() { }

        public UFViewModel(UFDto dto) : base(dto) { }

        public string Nome
        {
            get => GetProperty(() => Nome);
            // No callback is passed, since no derived property here depends on Nome or Sigla.
            set => SetProperty(() => Nome, value);
        }

        public string Sigla
        {
            get => GetProperty(() => Sigla);
            set => SetProperty(() => Sigla, value);
        }

        public override void ProjectedAsViewModel()
        {
            Nome = Dto.Nome;
            Sigla = Dto.Sigla;
        }

        public string ToTituloLista() => "Unidades federativas";
    }
}
