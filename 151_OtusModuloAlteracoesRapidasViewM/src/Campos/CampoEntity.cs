/*
 * Base view model for a field whose value is chosen from another entity: Informacao holds the text
 * shown and Referencia the chosen entity's identifier. Subclasses supply CommandParameter, whose
 * callback fills both properties. RemoverCommand clears them and is enabled only while both are
 * non-empty. ObterDto sends only Referencia, tagged with Codigo cast to the field enum.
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
    public abstract class CampoEntity : CampoViewModel
    {
        public ICommand RemoverCommand { get; set; }
        public abstract ISelecaoCommandParameter CommandParameter { get; }

        protected CampoEntity(int codigo, string descricao, bool obrigatorio = false)
         : base(codigo, descricao)
        {
            RemoverCommand = new DelegateCommand(Remover, PodeRemover);
            Obrigatorio = obrigatorio;
        }

        protected virtual bool PodeRemover()
        {
            // Both values must be set. A field holding only one of them cannot be cleared through
            // RemoverCommand.
            return !string.IsNullOrEmpty(Informacao) && !string.IsNullOrEmpty(Referencia);
        }

        protected virtual void Remover()
        {
            Informacao = string.Empty;
            Referencia = string.Empty;
        }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null and empty text alike, whatever
        /// Obrigatorio holds.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo obrigatório.")]
        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public string Referencia
        {
            get { return GetProperty(() => Referencia); }
            set { SetProperty(() => Referencia, value); }
        }

        public override CampoDto ObterDto()
        {
            return new CampoReferenciaDto
            {
                Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                Referencia = HelperString.ToStringEmptyWhenNull(Referencia)
            };
        }
    }
}
