namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The manager of PIX payments whose pin pad shows the QR code.
    /// </summary>
    public enum GerenciadorPixPinPad
    {
        Shipay
    }
}
