/*
 * Validity interval measured in days, with the count kept in the base TempoValidade.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade
{
    public class Dia : IntervaloValidade
    {
        public Dia(int tempoValidade) : base(tempoValidade) { }

        public Dia() { }
    }
}
