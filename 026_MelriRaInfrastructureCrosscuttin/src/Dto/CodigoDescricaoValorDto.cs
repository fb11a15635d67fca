namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// An option with its code and text and a value shown beside it (a total, a count).
    /// </summary>
    public class CodigoDescricaoValorDto : CodigoDescricaoDto
    {
        public virtual string Valor { get; set; } = string.Empty;
    }
}
