namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No transmission kind.
    /// </summary>
    public class TipoTransmissaoDtoNull : TipoTransmissaoDto
    {
    }
}
