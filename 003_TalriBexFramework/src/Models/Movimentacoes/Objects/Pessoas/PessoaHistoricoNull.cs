namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas
{
    /// <summary>
    /// No party given (no carrier, salesperson or technician): a party of id 0, which matches no
    /// converted person.
    /// </summary>
    public class PessoaHistoricoNull : PessoaHistorico
    {
        public PessoaHistoricoNull() : base(0)
        {
        }
    }
}
