namespace MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos
{
    /// <summary>
    /// A payment kind of the self-service terminal and whether the terminal offers it.
    /// </summary>
    public class EspeciePagamentoVisivel
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool Visivel { get; set; }
    }
}
