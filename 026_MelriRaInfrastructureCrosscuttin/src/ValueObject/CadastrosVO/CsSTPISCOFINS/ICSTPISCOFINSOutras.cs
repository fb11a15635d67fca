namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: other operations, with or without credit, whose values are typed
    /// in.
    /// </summary>
    public interface ICSTPISCOFINSOutras : ICSTPISCOFINS
    {
    }
}
