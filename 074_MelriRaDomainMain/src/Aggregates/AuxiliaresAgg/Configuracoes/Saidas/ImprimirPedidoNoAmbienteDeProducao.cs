/*
 * Boolean setting for printing the order in the production area, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirPedidoNoAmbienteDeProducao : Boleano
    {
        public ImprimirPedidoNoAmbienteDeProducao(bool valor) : base(valor, "Imprimir pedido no ambiente de produção") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public ImprimirPedidoNoAmbienteDeProducao()
        {
        }
    }
}
