/*
 * View model that keeps one bindable field, Descricao, in step with a LinhaDto:
 * ProjectedAsViewModel copies from the DTO, AtualizarDto writes back and then defers to the base,
 * and CriarFormulario opens a form over the same Dto.
 */
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Linhas
{
    public class LinhaViewModel : ViewModelDtoBase<LinhaDto>, IViewModelPrincipal
    {
        public LinhaViewModel()
        {
        }

        public LinhaViewModel(LinhaDto dto)
            : base(dto)
        {
        }

        #region "ViewModels Properties"

        /// <summary>
        /// With AllowEmptyStrings false, a null or empty description fails validation with this
        /// message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        #endregion

        #region "Overrides"

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Does nothing unless dto is a LinhaDto; otherwise Descricao is written first, so the base
        /// sees the updated value.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var linha = dto as LinhaDto;
            if (HelperObject.IsNull((object) linha))
                return;

            linha.Descricao = Descricao;

            base.AtualizarDto(ref linha);
        }

        #endregion

        #region "Métodos Interface"

        /// <summary>
        /// Returns a new form on every call, built from the current Dto.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new LinhaFormulario(Dto);
        }

        #endregion

        #region "Métodos públicos"

        public string ToTituloLista()
        {
            return "Linhas de produto";
        }

        public string ToTituloFicha()
        {
            return "Linha de produto";
        }
        #endregion
    }
}
