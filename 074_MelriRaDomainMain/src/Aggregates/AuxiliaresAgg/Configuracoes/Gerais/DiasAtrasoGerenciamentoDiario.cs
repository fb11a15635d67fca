/*
 * Integer setting on Inteiro for overdue days in daily management.
 */
using CSCore = MelriRa.Domain.Core.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class DiasAtrasoGerenciamentoDiario
        : Inteiro
    {
        /// <summary>
        /// The only constructor; it passes this instance to Inicializar and sets no label.
        /// </summary>
        public DiasAtrasoGerenciamentoDiario()
        {
            this.Inicializar(this);
        }
    }
}
