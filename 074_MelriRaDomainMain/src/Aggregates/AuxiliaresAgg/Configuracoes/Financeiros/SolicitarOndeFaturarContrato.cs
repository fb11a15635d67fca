/*
 * Boolean setting on Boleano for asking, during contract billing, whether to issue an NFS-e or a
 * manual note.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class SolicitarOndeFaturarContrato
        : Boleano
    {
        public SolicitarOndeFaturarContrato(Boolean valor)
            : base(valor, "Solicitar alteração entre NFS-e e Nota Manual no faturamento do contrato")
        {
        }

        /// <summary>
        /// Sets nothing itself; passes itself to Inicializar.
        /// </summary>
        public SolicitarOndeFaturarContrato()
        {
            this.Inicializar(this);
        }
    }
}
