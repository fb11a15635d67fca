/*
 * Boolean setting on Boleano for using the entry's original date when reversing a transaction.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class UtilizarDataQuitacaoAoEstornar
        : Boleano
    {
        public UtilizarDataQuitacaoAoEstornar(Boolean valor)
            : base(valor, "Utilizar a data original do lançamento ao estornar")
        {
        }

        /// <summary>
        /// No value or label; this instance goes to Inicializar.
        /// </summary>
        public UtilizarDataQuitacaoAoEstornar()
        {
            this.Inicializar(this);
        }
    }
}
