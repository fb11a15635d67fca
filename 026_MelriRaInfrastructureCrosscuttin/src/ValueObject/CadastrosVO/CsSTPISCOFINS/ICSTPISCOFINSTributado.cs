namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: taxed at a rate.
    /// </summary>
    public interface ICSTPISCOFINSTributado : ICSTPISCOFINS
    {
    }
}
