/*
 * Selection setting on Selecao naming the message template sent to payers who are up to date, by
 * reference and description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ModeloMensagemCobrancaAdimplente
        : Selecao
    {
        public ModeloMensagemCobrancaAdimplente(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para adimplentes")
        {
        }

        /// <summary>
        /// Supplies no reference; passes itself to Inicializar.
        /// </summary>
        public ModeloMensagemCobrancaAdimplente()
        {
            this.Inicializar(this);
        }
    }
}
