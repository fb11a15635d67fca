/*
 * Attendant role data holding a code. Validation withdraws the attendant role when the role is
 * mandatory and the code is empty.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Frentista
    {
        public string Codigo { get; }

        public Frentista(string codigo)
        {
            Codigo = codigo.ToStringEmpty();
        }

        public void ValidarFrentista(bool frentistaObrigatorio, ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (Codigo.IsNullOrEmpty() && frentistaObrigatorio)
                tipoCadastro.SetarFrentista(false);
        }
    }

    public class FrentistaNull : Frentista
    {
        /// <summary>
        /// Because its code is empty, this instance fails any mandatory validation.
        /// </summary>
        public FrentistaNull() : base(string.Empty)
        {
        }
    }
}
