namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros
{
    /// <summary>
    /// No right: what an authorization holds when the user lacks the right asked for.
    /// </summary>
    public class DireitoDtoNull : DireitoDto
    {
    }
}
