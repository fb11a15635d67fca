namespace MelriRa.Infrastructure.Crosscutting.Model.Rejeicoes
{
    /// <summary>
    /// A rejection of the tax authority, by its code and text, as the settings list them.
    /// </summary>
    public class Rejeicao
    {
        public virtual string Codigo { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
