namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// A CST of PIS and COFINS, by its code.
    /// </summary>
    public interface ICSTPISCOFINS
    {
        int Codigo { get; }

        string Descricao { get; }
    }
}
