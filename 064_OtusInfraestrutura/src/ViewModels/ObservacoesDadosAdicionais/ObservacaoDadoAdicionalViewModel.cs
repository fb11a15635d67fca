/*
 * Main view model for an ObservacaoDadoAdicional record, shared by the list, the add and update
 * forms and the form's tab. ProjectedAsViewModel loads Ativo, Descricao and Conteudo from the DTO,
 * AtualizarDto copies them back into a target DTO, and CriarFormulario builds the form over the
 * same Dto. Selecionado tracks list selection.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacaoDadoAdicionalViewModel : ViewModelDtoBase<ObservacaoDadoAdicionalDto>, IViewModelPrincipal, IViewModelSelecao
    {
        public ObservacaoDadoAdicionalViewModel()
        { }

        public ObservacaoDadoAdicionalViewModel(ObservacaoDadoAdicionalDto dto)
            : base(dto)
        { }

        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null, empty and whitespace-only text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Conteúdo' é obrigatório.")]
        public string Conteudo
        {
            get { return GetProperty(() => Conteudo); }
            set { SetProperty(() => Conteudo, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Conteudo = Dto.Conteudo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target of another DTO type is left untouched; otherwise the three fields are
            // copied before the base update runs.
            var observacaoDadoAdicional = dto as ObservacaoDadoAdicionalDto;
            if (observacaoDadoAdicional.IsNull())
                return;

            observacaoDadoAdicional.Ativo = Ativo;
            observacaoDadoAdicional.Descricao = Descricao;
            observacaoDadoAdicional.Conteudo = Conteudo;

            base.AtualizarDto(ref observacaoDadoAdicional);
        }

        /// <summary>
        /// The form gets this view model's own Dto instance, and its tab wraps a new view model of
        /// it.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new ObservacaoDadoAdicionalFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Observações/Dados adicionais";
        }

        public string ToTituloFicha()
        {
            return "Observação/Dado adicional";
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Each call flips the flag, so two calls restore the original selection state.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
