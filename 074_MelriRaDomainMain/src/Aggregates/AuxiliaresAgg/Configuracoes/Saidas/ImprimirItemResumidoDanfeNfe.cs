/*
 * Boolean setting for printing NF-e item data in summarized form, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirItemResumidoDanfeNfe : Boleano
    {
        public ImprimirItemResumidoDanfeNfe(bool valor) : base(valor, "Imprimir dados do item de forma resumida - NF-e") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public ImprimirItemResumidoDanfeNfe()
        {
        }
    }
}
