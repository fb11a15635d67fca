namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: an acquisition by tax substitution.
    /// </summary>
    public interface ICSTPISCOFINSSubstituicaoTributaria : ICSTPISCOFINS
    {
    }
}
