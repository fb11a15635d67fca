namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI: not taxed: zero rate, exempt, not levied, immune or suspended.
    /// </summary>
    public interface ICSTIPINaoTributado : ICSTIPI
    {
    }
}
