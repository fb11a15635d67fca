/*
 * Validity interval measured in months, with the count kept in the base TempoValidade.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade
{
    public class Mes : IntervaloValidade
    {
        public Mes(int tempoValidade) : base(tempoValidade) { }

        public Mes() {}
    }
}
