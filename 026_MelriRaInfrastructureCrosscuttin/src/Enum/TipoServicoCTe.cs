namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of transport service (tpServ of the CT-e).
    /// </summary>
    public enum TipoServicoCTe
    {
        Normal = 0,
        Subcontratacao = 1,
        Redespacho = 2,
        RedespachoIntermediario = 3,
        Multimodal = 4
    }
}
