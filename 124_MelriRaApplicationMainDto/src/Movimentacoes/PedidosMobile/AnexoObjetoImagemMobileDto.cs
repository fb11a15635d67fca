/*
 * Carries one attached image between the mobile layer and the application as a data contract. It
 * holds an id, a file name, the image content as Base64 text, and a creation date kept as text.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class AnexoObjetoImagemMobileDto
    {
        [DataMember]
        public string FotoId 
        { 
            get => _fotoId; 
            set => _fotoId = value; 
        }

        [DataMember]
        public string FileName 
        { 
            get => _fileName;
            set => _fileName = value;
        }
        
        [DataMember]
        public string ImagemBase64 
        { 
            get => _imagemBase64;
            set => _imagemBase64 = value;
        }
        
        [DataMember]
        public string DataCriacao 
        { 
            get => _dataCriacao; 
            set => _dataCriacao = value; 
        }

        /// <summary>
        /// Each backing field starts as an empty string, so a newly constructed instance reports
        /// empty text instead of null.
        /// </summary>
        private string _fotoId = string.Empty;
        private string _fileName = string.Empty;
        private string _imagemBase64 = string.Empty;
        private string _dataCriacao = string.Empty;
    }
}
