namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No collection kind.
    /// </summary>
    public class TipoCobrancaDtoNull : TipoCobrancaDto
    {
    }
}
