/*
 * Boolean setting for printing summarized items on 40-column documents such as DAV, DAV-OS,
 * pre-sale and quote.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirItemResumidoEm40Colunas : Boleano
    {
        public ImprimirItemResumidoEm40Colunas(bool valor) : base(valor, "Imprimir item resumido nos impressos 40 colunas (DAV/DAV-OS/Pré-venda/Orçamento/...)") { }

        /// <summary>
        /// Leaves setup to Boleano.
        /// </summary>
        public ImprimirItemResumidoEm40Colunas()
        {
        }
    }
}
