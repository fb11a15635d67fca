/*
 * A TributacaoIpi built with a null objectId through the base constructor.
 */
namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoIpiNull : TributacaoIpi
    {
        public TributacaoIpiNull() : base(null)
        {

        }
    }
}
