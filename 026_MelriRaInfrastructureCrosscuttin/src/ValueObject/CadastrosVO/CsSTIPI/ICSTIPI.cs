namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI, by its code.
    /// </summary>
    public interface ICSTIPI
    {
        int Codigo { get; }

        string Descricao { get; }
    }
}
