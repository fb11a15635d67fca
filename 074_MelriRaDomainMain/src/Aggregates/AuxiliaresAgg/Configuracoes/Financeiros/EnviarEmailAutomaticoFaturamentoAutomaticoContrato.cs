/*
 * Boolean setting on Boleano for e-mailing the transaction after the contract billing is
 * transmitted.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class EnviarEmailAutomaticoFaturamentoAutomaticoContrato
        : Boleano
    {
        public EnviarEmailAutomaticoFaturamentoAutomaticoContrato(Boolean valor)
            : base(valor, "Enviar e-mail da movimentação após transmitir o faturamento do contrato")
        {
        }

        /// <summary>
        /// No value or label is passed to Boleano here; the instance goes to Inicializar.
        /// </summary>
        public EnviarEmailAutomaticoFaturamentoAutomaticoContrato()
        {
            this.Inicializar(this);
        }
    }
}
