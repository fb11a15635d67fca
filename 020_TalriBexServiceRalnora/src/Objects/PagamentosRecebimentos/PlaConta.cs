namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    /// <summary>
    /// Raw chart-of-accounts row from the source, before PlanoContaLista normalizes it.
    /// </summary>
    public class PlaConta
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
