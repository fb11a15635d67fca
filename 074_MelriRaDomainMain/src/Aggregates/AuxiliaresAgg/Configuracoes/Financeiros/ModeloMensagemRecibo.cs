/*
 * Selection setting on Selecao naming the message template for receipts, separate from the receipt
 * e-mail template setting, by reference and description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ModeloMensagemRecibo
        : Selecao
    {
        public ModeloMensagemRecibo(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para recibos")
        {
        }

        /// <summary>
        /// No reference given; the instance goes to Inicializar.
        /// </summary>
        public ModeloMensagemRecibo()
        {
            this.Inicializar(this);
        }
    }
}
