/*
 * Identifies a movement referenced from the mobile side by its reference string, a numeric Numero
 * and a Tipo string.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class MovimentacaoReferenciadaMobileDto
    {
        [DataMember]
        public string MovimentacaoReferencia
        {
            get => _movimentacaoReferencia;
            set => _movimentacaoReferencia = value;
        }
        
        /// <summary>
        /// This auto-property has no explicit backing field, so it defaults to 0 when not set.
        /// </summary>
        [DataMember]
        public long Numero { get; set; }
        
        [DataMember]
        public string Tipo
        {
            get => _tipo;
            set => _tipo = value;
        }
        
        private string _movimentacaoReferencia = string.Empty;
        private string _tipo = string.Empty;
    }
}
