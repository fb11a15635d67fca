/*
 * Boolean setting on Boleano for printing the payment booklet on a 40-column non-fiscal printer.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ImprimirCarne40Colunas
        : Boleano
    {
        public ImprimirCarne40Colunas(Boolean valor)
            : base(valor, "Imprimir carnê de pagamento em impressora não fiscal (40 colunas)")
        {
        }

        /// <summary>
        /// No value or label; this instance goes to Inicializar.
        /// </summary>
        public ImprimirCarne40Colunas()
        {
            this.Inicializar(this);
        }
    }
}
