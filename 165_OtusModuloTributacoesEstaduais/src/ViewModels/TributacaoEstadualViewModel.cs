/*
 * Principal view-model of a state taxation record. ProjectedAsViewModel loads Descricao and Ativo
 * from the DTO, and AtualizarDto writes them back. Selecionado is a toggle flag for list
 * selection. The class also supplies the list and form titles and creates the editing form.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class TributacaoEstadualViewModel : ViewModelAtivoBase<TributacaoEstadualDto>, IViewModelPrincipal
    {
        #region " Construtores "

        public TributacaoEstadualViewModel() { }

        public TributacaoEstadualViewModel(TributacaoEstadualDto dto) : base(dto) { }

        #endregion

        #region " Propriedades "

        /// <summary>
        /// With AllowEmptyStrings false, null, empty or whitespace-only text fails with this
        /// message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }
        #endregion

        #region " Métodos "

        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacaoEstadual = dto as TributacaoEstadualDto;

            if (tributacaoEstadual == null)
                return;

            tributacaoEstadual.Descricao = Descricao;

            base.AtualizarDto(ref tributacaoEstadual);

            // Written after the base call so that the view-model's Ativo ends up in the DTO
            // whatever the base sets.
            tributacaoEstadual.Ativo = this.Ativo;
        }

        public override void ProjectedAsViewModel()
        {
            this.Ativo = this.Dto.Ativo;
            this.Descricao = this.Dto.Descricao;
        }

        public void Selecionar()
        {
            // Each call flips the flag, so two calls restore the original value.
            Selecionado = !Selecionado;
        }

        #endregion

        #region IViewModelPrincipal
        public string ToTituloLista()
        {
            return "Tributações Estaduais";
        }

        public string ToTituloFicha()
        {
            return "Tributação Estadual";
        }
        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormulario CriarFormulario()
        {
            // The form is built from the stored DTO, so edits not yet written back by AtualizarDto
            // do not appear in it.
            return new TributacaoEstadualFormulario(this.Dto);
        }
        #endregion
    }
}
