namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade
{
    /// <summary>
    /// No activity code.
    /// </summary>
    public class CodigoAtividadeDtoNull : CodigoAtividadeDto
    {
    }
}
