/*
 * Base validity interval that holds a duration count; the subclass type, Dia or Mes, supplies the
 * unit.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade
{
    public class IntervaloValidade
    {
        /// <summary>
        /// Only this class and its subclasses can set it, so the constructor fixes it.
        /// </summary>
        public virtual int TempoValidade { get; protected set; }

        public IntervaloValidade() { }
        protected IntervaloValidade(int tempoValidade)
        {
            TempoValidade = tempoValidade;
        }
    }
}
