/*
 * Setting on SelecaoSequenciaMovimentacao that selects, by reference and description, the
 * numbering sequence for contract management.
 */
using System;

using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class SequenciaContrato
        : SelecaoSequenciaMovimentacao
    {
        public SequenciaContrato(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Sequência de numeração para gestão de contrato")
        {
        }

        /// <summary>
        /// Without arguments no sequence is chosen; the instance goes to Inicializar.
        /// </summary>
        public SequenciaContrato()
        {
            this.Inicializar(this);
        }
    }
}
