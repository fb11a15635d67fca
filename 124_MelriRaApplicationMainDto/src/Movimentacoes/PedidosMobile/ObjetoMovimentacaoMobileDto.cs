/*
 * Describes one object within a movement for the mobile data contract. It holds the object's
 * reference and description, the reported defect, the diagnosis, and warranty data as a flag plus
 * a date held as text.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class ObjetoMovimentacaoMobileDto
    {
        [DataMember]
        public string ObjetoReferencia
        {
            get => _objetoReferencia;
            set => _objetoReferencia = value;
        }
        
        [DataMember]
        public string ObjetoDescricao
        {
            get => _objetoDescricao;
            set => _objetoDescricao = value;
        }
        
        [DataMember]
        public string Defeito
        {
            get => _defeito;
            set => _defeito = value;
        }
        
        [DataMember]
        public string Diagnostico
        {
            get => _diagnostico;
            set => _diagnostico = value;
        }
        
        /// <summary>
        /// ComGarantia and DataGarantia are independent members, and nothing here ties the date to
        /// the flag, so either can be set without the other.
        /// </summary>
        [DataMember]
        public bool ComGarantia { get; set; }

        [DataMember]
        public string DataGarantia
        {
            get => _data;
            set => _data = value;
        }
        
        private string _objetoReferencia = string.Empty;
        private string _objetoDescricao = string.Empty;
        private string _defeito = string.Empty;
        private string _diagnostico = string.Empty;
        /// <summary>
        /// This is the backing field for DataGarantia.
        /// </summary>
        private string _data = string.Empty;
    }
}
