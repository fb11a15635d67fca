/*
 * Carries a service-order status change for one movement: its reference, an integer status code
 * and the user name.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class StatusOrdemServicoDto
    {
        [DataMember]
        public string MovimentacaoReferencia
        {
            get => _movimentacaoReferencia;
            set => _movimentacaoReferencia = value;
        }

        [DataMember]
        public int CodigoTipoStatusDocumentoAuxiliarOrdemServico { get; set; }
        
        [DataMember]
        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value;
        }

        /// <summary>
        /// With no initializers, both strings stay null until set, and the integer code defaults to
        /// 0.
        /// </summary>
        private string _movimentacaoReferencia;
        private string _nomeUsuario;
    }
}
