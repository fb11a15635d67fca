/*
 * Same as DocumentoUFViewModel but with UF made mandatory. UfSigla is overridden only to carry a
 * Required attribute, so a null or empty sigla fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoValidaUFViewModel : DocumentoUFViewModel
    {
        public DocumentoValidaUFViewModel(Documento dto) : base(dto)
        {

        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'UF' é obrigatório.")]
        public override string UfSigla
        {
            get { return GetProperty(() => UfSigla); }
            set { SetProperty(() => UfSigla, value); }
        }
    }
}
