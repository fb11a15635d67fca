/*
 * Selection setting on Selecao naming the e-mail template for receipts by reference and
 * description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ModeloEmailRecibo
        : Selecao
    {
        public ModeloEmailRecibo(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de e-mail para recibos")
        {
        }

        /// <summary>
        /// No reference is supplied; this instance is passed to Inicializar.
        /// </summary>
        public ModeloEmailRecibo()
        {
            this.Inicializar(this);
        }
    }
}
