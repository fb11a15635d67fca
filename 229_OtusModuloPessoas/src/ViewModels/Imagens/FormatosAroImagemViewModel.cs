/*
 * Main view model of the image screen, holding the FormatoAro DTO whose image is shown and
 * supplying the list and form titles. The list screen builds it from the selected record and
 * passes it as a navigation parameter. FormatoAroImagemFormulario then reads its FormatoAroDto to
 * build the image tab.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Otus.Modulo.Pessoas.ViewModels.Imagens
{
    public class
        FormatosAroImagemViewModel : ViewModelDtoBase<FormatoAroDto>, IViewModelPrincipal
    {
        public FormatosAroImagemViewModel(FormatoAroDto formatoAroDto)
            :base(formatoAroDto)
        {
            // Besides handing the DTO to the base, it stores it in the observable FormatoAroDto
            // property that the form and titles read.
            FormatoAroDto = formatoAroDto;
        }

        public FormatosAroImagemViewModel()
        {
            // A FormatoAroDtoNull is used so the property starts non-null and ToTituloFicha can
            // read Descricao without a null check.
            FormatoAroDto = new FormatoAroDtoNull();
        }

        /// <summary>
        /// There is nothing to project, because consumers read the DTO directly through
        /// FormatoAroDto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// Propriedade que representa o Dto principal no View Model.
        /// </summary>
        public FormatoAroDto FormatoAroDto
        {
            get { return GetProperty(() => FormatoAroDto); }
            set { SetProperty(() => FormatoAroDto, value); }
        }

        public string ToTituloLista()
        {
            return "Imagem";
        }

        public string ToTituloFicha()
        {
            return "Imagem de: " + FormatoAroDto.Descricao;
        }
    }
}
