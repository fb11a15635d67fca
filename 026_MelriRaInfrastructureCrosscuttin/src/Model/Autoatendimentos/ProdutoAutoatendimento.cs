namespace MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos
{
    /// <summary>
    /// A product the self-service scale sells: its id and text, whether it is weighed, and the
    /// product that takes its place above a price limit.
    /// </summary>
    public class ProdutoAutoatendimento
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool Pesavel { get; set; }
        public virtual decimal PrecoLimiteAssumirLivre { get; set; }
        public virtual string IdProdutoSubstituto { get; set; } = string.Empty;
        public virtual string DescricaoProdutoSubstituto { get; set; } = string.Empty;
    }
}
