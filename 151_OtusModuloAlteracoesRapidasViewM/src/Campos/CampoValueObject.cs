/*
 * Base field for a value picked through a selection command: ToText holds display text and
 * Informacao the value that is sent. Subclasses supply CommandParameter. RemoverCommand clears
 * both and is enabled only while both are non-empty. ObterDto sends only Informacao in a
 * CampoTextDto.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoValueObject : CampoViewModel
    {
        public ICommand RemoverCommand { get; set; }
        public abstract ISelecaoCommandParameter CommandParameter { get; }

        protected CampoValueObject(int codigo, string descricao, bool obrigatorio = false)
            : base(codigo, descricao)
        {
            // PodeRemover is virtual but Remover is private, so subclasses can change when
            // clearing is allowed but not what it clears.
            RemoverCommand = new DelegateCommand(Remover, PodeRemover);
            Obrigatorio = obrigatorio;
        }

        protected virtual bool PodeRemover()
        {
            return !string.IsNullOrEmpty(Informacao) && !string.IsNullOrEmpty(ToText);
        }

        private void Remover()
        {
            Informacao = string.Empty;
            ToText = string.Empty;
        }

        /// <summary>
        /// Validation requires ToText, not Informacao, to be non-empty; null and empty both fail.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo obrigatório.")]
        public string ToText
        {
            get { return GetProperty(() => ToText); }
            set { SetProperty(() => ToText, value); }
        }

        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public override CampoDto ObterDto()
        {
            return new CampoTextDto
            {
                Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                Informacao = HelperString.ToStringEmptyWhenNull(Informacao)
            };
        }
    }
}
