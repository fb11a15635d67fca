/*
 * Describes an animal linked to a movement for the mobile data contract, holding its reference,
 * its name and an Atendimento string, each serialized under its property name.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class AnimalMovimentacaoMobileDto
    {
        [DataMember]
        public string AnimalReferencia
        {
            get => _animalReferencia;
            set => _animalReferencia = value;
        }
        
        [DataMember]
        public string AnimalNome
        {
            get => _animalNome;
            set => _animalNome = value;
        }
        
        [DataMember]
        public string Atendimento
        {
            get => _atendimento;
            set => _atendimento = value;
        }

        /// <summary>
        /// Empty-string defaults keep these properties non-null on a newly constructed instance.
        /// </summary>
        private string _animalReferencia = string.Empty;
        private string _animalNome = string.Empty;
        private string _atendimento = string.Empty;
    }
}
