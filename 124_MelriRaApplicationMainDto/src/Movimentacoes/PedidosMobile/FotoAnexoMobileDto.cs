/*
 * Pairs a photo id with the image content as Base64 text. AnexosObjetoMobileDto carries a sequence
 * of these in its Fotos property.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class FotoAnexoMobileDto
    {
        [DataMember]
        public string FotoId
        {
            get => _fotoId;
            set => _fotoId = value;
        }
        
        [DataMember]
        public string ImagemBase64
        {
            get => _imagemBase64;
            set => _imagemBase64 = value;
        }

        private string _fotoId = string.Empty;
        private string _imagemBase64 = string.Empty;
    }
}
