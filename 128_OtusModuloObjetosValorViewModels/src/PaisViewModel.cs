/*
 * Bindable view model for one country DTO. ProjectedAsViewModel copies only Nome from Dto through
 * SetProperty, and ToTituloLista returns the fixed title "Países".
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class PaisViewModel : ViewModelDtoBase<PaisDto>, IViewModelTitulo
    {
        public PaisViewModel()
        {
        }

        public PaisViewModel(PaisDto dto)
            : base(dto)
        {
        }

        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Nome = Dto.Nome;
        }

        public string ToTituloLista()
        {
            return "Países";
        }
    }
}
