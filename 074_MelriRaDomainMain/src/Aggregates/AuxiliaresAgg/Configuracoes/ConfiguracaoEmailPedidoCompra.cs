/*
 * Adds to ConfiguracaoEmail one EmailModelo, ModeloEmailPedidoCompra, which is virtual and
 * settable only inside this class or subclasses.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailPedidoCompra : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailPedidoCompra { get; protected set; }

        public ConfiguracaoEmailPedidoCompra() { }
    }
}
