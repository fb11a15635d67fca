/*
 * Null-object variant of NaturezaOperacao, carrying code zero.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.NaturezasOperacao
{
    public class NaturezaOperacaoNull : NaturezaOperacao
    {
        public NaturezaOperacaoNull() : base(0)
        {

        }
    }
}
