namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos
{
    /// <summary>
    /// A payment kind the point of sale offers, by its code and text, as the settings and the
    /// account relations list it.
    /// </summary>
    public class EspeciePagamentoDisponivelPdv
    {
        public EspeciePagamentoDisponivelPdv(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; }

        public string Descricao { get; }
    }
}
