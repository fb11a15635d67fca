namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI: other entries or exits, whose values are typed in.
    /// </summary>
    public interface ICSTIPIOutras : ICSTIPI
    {
    }
}
