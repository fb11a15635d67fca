namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Whether the fiscal printer applies the ISSQN discount to the receipt.
    /// </summary>
    public enum ParametroDoEcfParaIncidenciaDeDescontoDoISSQN
    {
        ParaCupom
    }
}
