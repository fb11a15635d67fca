/*
 * Mobile print request carrying the paper roll width, NSU and transaction authorization code as
 * serialized data-contract members.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [DataContract]
    public class ObterImpressaoMobileDto
    {
        [DataMember]
        public int LarguraBobinaImpressao { get; set; }
        [DataMember]
        public string Nsu { get; set; } = string.Empty;
        [DataMember]
        public string CodigoAutorizacaoTransacao { get; set; } = string.Empty;

        /// <summary>
        /// Not a DataMember, so it is derived on each read rather than serialized. The stored int
        /// is cast to the enum; a value equal to Nenhum becomes Padrao, and any other value passes
        /// through unchanged.
        /// </summary>
        public LarguraImpressoMobile LarguraImpressoMobile
        {
            get
            {
                LarguraImpressoMobile larguraImpressoMobile = (LarguraImpressoMobile)LarguraBobinaImpressao;
                return larguraImpressoMobile == LarguraImpressoMobile.Nenhum ?  LarguraImpressoMobile.Padrao : larguraImpressoMobile;
            }
        }
    }
}
