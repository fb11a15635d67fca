namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No issue kind.
    /// </summary>
    public class TipoEmissaoDtoNull : TipoEmissaoDto
    {
    }
}
