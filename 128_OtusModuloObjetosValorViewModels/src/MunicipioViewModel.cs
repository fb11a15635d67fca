/*
 * Bindable view model for one municipality DTO that exposes only its name. ProjectedAsViewModel
 * copies the name from Dto through SetProperty.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class MunicipioViewModel : ViewModelDtoBase<MunicipioDto>, IViewModelTitulo
    {
        public MunicipioViewModel()
        {
        }

        public MunicipioViewModel(MunicipioDto dto)
            : base(dto)
        {
        }

        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        /// <summary>
        /// Other DTO fields are not projected, so only Nome is available for binding.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Nome = Dto.Nome;
        }

        public string ToTituloLista()
        {
            return "Municípios";
        }
    }
}
