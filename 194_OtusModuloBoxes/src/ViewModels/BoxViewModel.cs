/*
 * View model around a BoxDto that copies Descricao from the DTO in ProjectedAsViewModel, writes it
 * back in AtualizarDto, and supplies the Box form and the list and record titles.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxViewModel : ViewModelDtoBase<BoxDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public BoxViewModel()
        {

        }

        public BoxViewModel(BoxDto dto)
            : base(dto)
        {

        }

        /// <summary>
        /// With AllowEmptyStrings false, validation rejects null, empty and whitespace-only values.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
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
            // A DTO of any other type is left unchanged, and the base update is skipped too.
            var dtoBase = (dto as BoxDto);
            if (dtoBase == null) return;

            dtoBase.Descricao = Descricao;
            
            // Descricao is set before the base call, so the base already sees the new value.
            base.AtualizarDto(ref dtoBase);
        }

        public IFormulario CriarFormulario()
        {
            // The form gets this view model's Dto object itself.
            return new BoxFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Boxes";
        }

        public string ToTituloFicha()
        {
            return "Box";
        }
    }
}
