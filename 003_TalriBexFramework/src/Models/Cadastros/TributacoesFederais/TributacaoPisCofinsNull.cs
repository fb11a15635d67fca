/*
 * A TributacaoPisCofins created with a null objectId through the base constructor.
 */
namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoPisCofinsNull : TributacaoPisCofins
    {
        public TributacaoPisCofinsNull() : base(null)
        {

        }
    }
}
