/*
 * Empty prescriber placeholder built from two empty strings and the Crm document type.
 */
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class PrescritorNull : Prescritor
    {
        public PrescritorNull()
            : base(string.Empty, TipoDocumentoPrescritor.Crm, string.Empty)
        {

        }
    }
}
