/*
 * Main view model for an object's other information. It holds the ObjetoOutrasInformacoesDto
 * together with the ObjetoDto it describes, and it supplies the list and ficha titles.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public class ObjetosOutrasInformacoesViewModel : ViewModelDtoBase<ObjetoOutrasInformacoesDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public ObjetosOutrasInformacoesViewModel(ObjetoOutrasInformacoesDto dto, ObjetoDto objetoDto)
            : base(dto)
        {
            ObjetoDto = objetoDto;
        }

        /// <summary>
        /// Uses an ObjetoDtoNull instead of leaving ObjetoDto unset, so ToTituloFicha has an
        /// instance to read Descricao from.
        /// </summary>
        public ObjetosOutrasInformacoesViewModel()
        {
            ObjetoDto = new ObjetoDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ObjetoDto ObjetoDto
        {
            get { return GetProperty(()=> ObjetoDto); }
            set { SetProperty(()=> ObjetoDto, value); }
        }

        public string ToTituloLista()
        {
            return "Outras informações";
        }

        public string ToTituloFicha()
        {
            // With Descricao "Torno", the result is "Outras informações: Torno".
            return "Outras informações: " + ObjetoDto.Descricao;
        }
    }
}
