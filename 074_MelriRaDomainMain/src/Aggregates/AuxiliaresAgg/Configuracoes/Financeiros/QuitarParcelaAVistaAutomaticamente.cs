/*
 * Boolean setting on Boleano for settling a cash (à vista) installment automatically.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class QuitarParcelaAVistaAutomaticamente
            : Boleano
    {
        public QuitarParcelaAVistaAutomaticamente(Boolean valor)
            : base(valor, "Quitar parcela à vista automaticamente")
        {
        }

        /// <summary>
        /// Gives Boleano no value or label; instead passes this instance to the inherited
        /// Inicializar.
        /// </summary>
        public QuitarParcelaAVistaAutomaticamente()
        {
            this.Inicializar(this);
        }
    }
}
