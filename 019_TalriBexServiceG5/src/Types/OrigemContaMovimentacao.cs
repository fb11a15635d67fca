namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Where an account movement came from.
    /// </summary>
    public enum OrigemContaMovimentacao
    {
        ArquivoRetorno,
        BoletoBancario
    }
}
