/*
 * Wraps an integer nature-of-operation code, fixed at construction.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.NaturezasOperacao
{
    public class NaturezaOperacao
    {
        public NaturezaOperacao(int codigo)
        {
            Codigo = codigo;
        }

        public int Codigo { get; }
    }
}
