/*
 * Factory whose Criar returns a new Entregador on every call.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class EntregadorFactory
    {
        public virtual Entregador Criar()
        {
            return new Entregador();
        }
    }
}
