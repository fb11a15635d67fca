/*
 * Edits an InformacaoExtraDto's active flag, description and text. ProjectedAsViewModel copies
 * these three fields from the DTO, and AtualizarDto copies them back to a target before the base
 * update runs. The class also supplies the form and the titles for the list and the form.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacaoExtraViewModel : ViewModelAtivoBase<InformacaoExtraDto>, IViewModelPrincipal
    {
        public InformacaoExtraViewModel()
        {

        }

        public InformacaoExtraViewModel(InformacaoExtraDto dto)
            : base(dto)
        {

        }

        /// <summary>
        /// Null, empty or whitespace-only text fails validation with the message shown; Informacao
        /// below follows the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Informação' é obrigatório.")]
        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Informacao = Dto.Informacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var target = dto as InformacaoExtraDto;

            // A target of any other DTO type is left unchanged, and the base update is skipped
            // too.
            if (HelperObject.IsNull(target)) { return; }

            target.Ativo = Ativo;
            target.Descricao = Descricao;
            target.Informacao = Informacao;

            base.AtualizarDto(ref target);
        }

        /// <summary>
        /// The form is built from this view model's Dto, not from the current edited property
        /// values.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new InformacaoExtraFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Informações extras";
        }

        public string ToTituloFicha()
        {
            return "Informação extra";
        }
    }
}
