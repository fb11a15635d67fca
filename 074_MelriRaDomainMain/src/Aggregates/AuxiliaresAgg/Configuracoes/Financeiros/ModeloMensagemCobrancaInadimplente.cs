/*
 * Selection setting on Selecao naming the message template sent to defaulting payers, by reference
 * and description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ModeloMensagemCobrancaInadimplente
        : Selecao
    {
        public ModeloMensagemCobrancaInadimplente(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para inadimplentes")
        {
        }

        /// <summary>
        /// Supplies no reference or description and hands this instance to Inicializar.
        /// </summary>
        public ModeloMensagemCobrancaInadimplente()
        {
            this.Inicializar(this);
        }
    }
}
