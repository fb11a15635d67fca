namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: not taxed on a revenue, which the tax books report with the nature
    /// of the revenue.
    /// </summary>
    public interface ICSTPISCOFINSNaoTributadoComNaturezaReceita : ICSTPISCOFINS
    {
    }
}
