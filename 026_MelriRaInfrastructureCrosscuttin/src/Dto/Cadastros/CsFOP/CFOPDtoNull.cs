namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP
{
    /// <summary>
    /// No CFOP.
    /// </summary>
    public class CFOPDtoNull : CFOPDto
    {
    }
}
