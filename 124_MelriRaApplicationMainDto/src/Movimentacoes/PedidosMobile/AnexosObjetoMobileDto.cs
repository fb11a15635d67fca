/*
 * Groups the photos attached to one object within one movement. Two reference strings locate the
 * movement and the object, and Fotos holds FotoAnexoMobileDto items, each an id plus a Base64
 * image.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class AnexosObjetoMobileDto
    {        
        [DataMember]
        public string MovimentacaoReferencia
        {
            get => _movimentacaoReferencia;
            set => _movimentacaoReferencia = value;
        }

        [DataMember]
        public string ObjetoReferencia
        {
            get => _objetoReferencia;
            set => _objetoReferencia = value;
        }
        
        [DataMember]
        public IEnumerable<FotoAnexoMobileDto> Fotos
        {
            get => _fotos;
            set => _fotos = value;
        }

        private string _movimentacaoReferencia = string.Empty;
        private string _objetoReferencia = string.Empty;
        /// <summary>
        /// Defaults to an empty sequence, so callers can enumerate Fotos on a newly constructed
        /// instance without a null check.
        /// </summary>
        private IEnumerable<FotoAnexoMobileDto> _fotos = Enumerable.Empty<FotoAnexoMobileDto>();
    }
}
