namespace MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes
{
    /// <summary>
    /// No order asked for.
    /// </summary>
    public class OrdenacaoDtoNull : OrdenacaoDto
    {
    }
}
