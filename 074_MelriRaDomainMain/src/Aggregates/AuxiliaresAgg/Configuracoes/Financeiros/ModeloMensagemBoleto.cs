/*
 * Selection setting on Selecao naming the message template for boletos by reference and
 * description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ModeloMensagemBoleto
        : Selecao
    {
        public ModeloMensagemBoleto(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para boletos")
        {
        }

        /// <summary>
        /// No reference or description here; the instance goes to Inicializar.
        /// </summary>
        public ModeloMensagemBoleto()
        {
            this.Inicializar(this);
        }
    }
}
