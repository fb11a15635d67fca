/*
 * Wraps a yes/no setting in Tipos.Boleano, attaching a fixed label when constructed from a value.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MontarComposicaoAutomaticamente : Tipos.Boleano
    {
        public MontarComposicaoAutomaticamente(bool valor) : base(valor, "Montar composição automaticamente ao vender") { }
        public MontarComposicaoAutomaticamente() : base() { }
    }
}
