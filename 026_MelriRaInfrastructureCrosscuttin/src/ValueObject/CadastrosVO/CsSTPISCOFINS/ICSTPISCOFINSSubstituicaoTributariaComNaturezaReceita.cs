namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS: a revenue by tax substitution, reported with the nature of the
    /// revenue.
    /// </summary>
    public interface ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita : ICSTPISCOFINS
    {
    }
}
