/*
 * Reports the outcome for one photo, echoing its FotoId and FileName and carrying an Erro string
 * that is empty by default.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class ResultadoFotoAnexoMobileDto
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
        public string Erro
        {
            get => _erro;
            set => _erro = value;
        }

        private string _fotoId = string.Empty;
        private string _fileName = string.Empty;
        /// <summary>
        /// Starts empty, so an instance built with new and never given an error holds an empty
        /// string in Erro rather than null.
        /// </summary>
        private string _erro = string.Empty;
    }
}
