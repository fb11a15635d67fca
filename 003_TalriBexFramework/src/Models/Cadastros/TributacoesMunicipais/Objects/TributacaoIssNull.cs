/*
 * Null-object ISS taxation with code 0 and all five decimal amounts set to zero.
 */
namespace TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects
{
    public class TributacaoIssNull : TributacaoIss
    {
        public TributacaoIssNull() : base(0, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero)
        {
        }
    }
}
