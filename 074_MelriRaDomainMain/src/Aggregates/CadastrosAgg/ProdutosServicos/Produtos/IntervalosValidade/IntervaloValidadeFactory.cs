/*
 * Builder that takes a duration and a month flag through chained setters, each returning the same
 * instance, and then Criar turns them into a Mes or a Dia.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade
{
    public class IntervaloValidadeFactory
    {
        private int TempoValidade;
        private bool Mes;

        public virtual IntervaloValidadeFactory SetarTempoValidade(int tempoValidade)
        {
            TempoValidade = tempoValidade;
            return this;
        }
        public virtual IntervaloValidadeFactory SetarMes(bool mes)
        {
            Mes = mes;
            return this;
        }
        public virtual IntervaloValidade Criar()
        {
            // Fields that were never set stay at 0 and false, so a bare Criar() returns a Dia
            // whose TempoValidade is 0.
            return Mes == true ? new Mes(TempoValidade) : new Dia(TempoValidade) as IntervaloValidade;
        }
    }
}
