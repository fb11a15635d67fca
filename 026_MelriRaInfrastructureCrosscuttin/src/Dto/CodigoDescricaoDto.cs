namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// An option of a fixed list as the screens carry it: its code and its text.
    /// </summary>
    public class CodigoDescricaoDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
