namespace MelriRa.Infrastructure.Crosscutting.Dto.Relatorios
{
    /// <summary>
    /// A document as the reports list it.
    /// </summary>
    public class MovimentacaoRelatorioBaseDto : BaseDto
    {
    }
}
