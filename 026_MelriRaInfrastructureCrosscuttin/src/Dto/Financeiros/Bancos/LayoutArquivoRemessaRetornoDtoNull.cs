namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No layout.
    /// </summary>
    public class LayoutArquivoRemessaRetornoDtoNull : LayoutArquivoRemessaRetornoDto
    {
    }
}
