/*
 * Yes/no setting for warning the user on opening a pre-sale product exit with a delivery person;
 * Boleano receives the value, false unless given, and a fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AlertarUsuarioAbrirSaidaPreVendaProdutoEntregador : Boleano
    {
        public AlertarUsuarioAbrirSaidaPreVendaProdutoEntregador(bool valor)
            : base(valor, "Alertar o usuário ao abrir a saída da pré-venda de produto com entregador")
        { }

        public AlertarUsuarioAbrirSaidaPreVendaProdutoEntregador()
            : this(false)
        { }
    }
}
