/*
 * Inteiro setting whose int constructor forwards the count to the base with a label about the
 * number of delivery copies to print.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasDelivery : Inteiro
    {
        public NumeroViasDelivery(int valor) : base(valor, "Número de vias à imprimir no delivery") { }

        /// <summary>
        /// With no value, base() initializes first, then PopularTodasOrganizacoes gets this
        /// instance.
        /// </summary>
        public NumeroViasDelivery() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
