/*
 * Exposes a unit of measure's description and abbreviation for editing and mirrors both between
 * the view-model properties and the wrapped DTO. ProjectedAsViewModel copies DTO values into the
 * properties, while each setter's callback and AtualizarDto copy them back out before persistence.
 * CriarFormulario opens the form over the same DTO, and the title methods supply the list and
 * record headings.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida
{
    public class UnidadeMedidaViewModel : ViewModelDtoBase<UnidadeMedidaDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public UnidadeMedidaViewModel()
        {

        }

        public UnidadeMedidaViewModel(UnidadeMedidaDto dto)
            : base(dto)
        {

        }

        #region Propriedades

        /// <summary>
        /// Empty strings are rejected, so a blank description fails validation with this message,
        /// and Sigla follows the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The callback copies the property value into Dto.Descricao, which keeps the DTO in
            // step on each edit.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Sigla' é obrigatório.")]
        public string Sigla
        {
            get { return GetProperty(() => Sigla); }
            set { SetProperty(() => Sigla, value, () => Dto.Sigla = Sigla); }
        }

        #endregion

        #region Métodos

        public IFormulario CriarFormulario()
        {
            return new UnidadeMedidaFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
            Sigla = Dto.Sigla;
        }

        /// <summary>
        /// Atualiza o Dto com as informações da Viewmodel para serem persistidas no banco
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoInterno = dto as UnidadeMedidaDto;

            // When dto is not a UnidadeMedidaDto, nothing is copied and the base update is
            // skipped.
            if (dtoInterno == null)
                return;

            dtoInterno.Descricao = Descricao;
            dtoInterno.Sigla = Sigla;
  
            base.AtualizarDto(ref dtoInterno);
        }

        public string ToTituloLista()
        {
            return "Unidades de medida";
        }

        public string ToTituloFicha()
        {
            return "Unidade de medida";
        }

        #endregion
    }
}
