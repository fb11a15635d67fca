/*
 * Selects the e-mail template for purchase quotations as a Selecao setting; the constructor
 * forwards a reference, its description and the setting's fixed description to the base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ModeloEmailCotacao : Selecao
    {
        /// <summary>
        /// referencia and descricaoReferencia go through unchanged and in that order, ahead of the
        /// fixed description.
        /// </summary>
        public ModeloEmailCotacao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de e-mail para cotação de compra")
        {
        }
        public ModeloEmailCotacao()
        {
        }
    }
}
