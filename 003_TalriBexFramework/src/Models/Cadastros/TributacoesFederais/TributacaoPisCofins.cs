/*
 * A Model that only forwards its objectId to the Model base constructor.
 */
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoPisCofins : Model
    {
        public TributacaoPisCofins(string objectId) : base(objectId)
        {
        }
    }
}
