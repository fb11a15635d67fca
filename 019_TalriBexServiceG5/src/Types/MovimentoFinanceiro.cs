namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Whether a CFOP makes a financial movement.
    /// </summary>
    public enum MovimentoFinanceiro
    {
        Sim
    }
}
