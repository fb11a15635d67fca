/*
 * Pairs a transaction reference with receipt text. DataContract with DataMember makes these two
 * properties the only ones DataContract serialization writes, and both default to empty strings.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [DataContract()]
    public class ImpressoComprovanteMobileDto
    {
        private string transacaoReferencia = string.Empty;

        [DataMember()]
        public string TransacaoReferencia
        {
            get { return this.transacaoReferencia; }
            set { this.transacaoReferencia = value; }
        }

        private string impressoComprovante = string.Empty;

        [DataMember()]
        public string ImpressoComprovante
        {
            get { return this.impressoComprovante; }
            set { this.impressoComprovante = value; }
        }
    }
}
