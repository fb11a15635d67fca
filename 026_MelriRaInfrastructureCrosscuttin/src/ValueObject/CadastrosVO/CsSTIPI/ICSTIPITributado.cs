namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI: taxed, on entry with credit recovery or on exit.
    /// </summary>
    public interface ICSTIPITributado : ICSTIPI
    {
    }
}
