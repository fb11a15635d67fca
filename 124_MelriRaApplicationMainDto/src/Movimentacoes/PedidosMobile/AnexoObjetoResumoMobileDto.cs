/*
 * A DataContract with three string members, each starting as an empty string so a freshly built
 * instance never carries null in them.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class AnexoObjetoResumoMobileDto
    {
        [DataMember]
        public string FotoId { get; set; } = string.Empty;
        [DataMember]
        public string FileName { get; set; } = string.Empty;
        [DataMember]
        public string DataCriacao { get; set; } = string.Empty;
    }
}
