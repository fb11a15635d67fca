/*
 * Boolean setting on Boleano for printing a separate receipt for each settled document.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ImprimirUmReciboPorDocumentoQuitado
        : Boleano
    {
        public ImprimirUmReciboPorDocumentoQuitado(Boolean valor)
            : base(valor, "Imprimir um recibo para cada documento quitado")
        {
        }

        /// <summary>
        /// Supplies no value or label; hands this instance to Inicializar.
        /// </summary>
        public ImprimirUmReciboPorDocumentoQuitado()
        {
            this.Inicializar(this);
        }
    }
}
