namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Operation of a shift movement. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum OperacaoMovimentacaoTurno
    {
    }
}
