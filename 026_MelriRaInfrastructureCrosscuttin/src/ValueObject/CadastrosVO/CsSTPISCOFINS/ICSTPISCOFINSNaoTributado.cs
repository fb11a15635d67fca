namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: not taxed (no credit, exempt, suspended, zero rate or not levied)
    /// on an acquisition.
    /// </summary>
    public interface ICSTPISCOFINSNaoTributado : ICSTPISCOFINS
    {
    }
}
