/*
 * Boolean setting for printing a promissory note on a 40-column non-fiscal printer, built on
 * Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirNotaPromissoria40Colunas : Boleano
    {
        public ImprimirNotaPromissoria40Colunas(bool valor) : base(valor, "Imprimir nota promissória em impressora não fiscal (40 colunas)") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public ImprimirNotaPromissoria40Colunas()
        {
        }
    }
}
