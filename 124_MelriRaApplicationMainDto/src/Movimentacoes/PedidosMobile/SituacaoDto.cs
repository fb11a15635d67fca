/*
 * Carries a situation update for one movement: its reference, an integer situation code, the user
 * name and an observation text.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class SituacaoDto
    {
        [DataMember]
        public string MovimentacaoReferencia
        {
            get => _movimentacaoReferencia;
            set => _movimentacaoReferencia = value;
        }

        [DataMember]
        public int CodigoSituacao { get; set; }

        [DataMember]
        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value;
        }

        [DataMember]
        public string Observacao
        {
            get => _observacao;
            set => _observacao = value;
        }        
        
        /// <summary>
        /// These fields have no initializer, so the three string properties read null until
        /// assigned, unlike the empty-string defaults in the photo and object DTOs.
        /// </summary>
        private string _movimentacaoReferencia;
        private string _nomeUsuario;
        private string _observacao;
    }
}
