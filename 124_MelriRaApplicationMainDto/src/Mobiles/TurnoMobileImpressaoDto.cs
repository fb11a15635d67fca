/*
 * Carries a shift reference and the paper-roll width used to print that shift on the mobile side.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class TurnoMobileImpressaoDto
    {
        #region Propertys

        private string turnoReferencia;

        [DataMember]
        public string TurnoReferencia
        {
            get { return turnoReferencia; }
            set { turnoReferencia = value; }
        }

        [DataMember]
        public int LarguraBobinaImpressao { get; set; } 

        /// <summary>
        /// Not a DataMember, so under the DataContract only the int is serialized and this value is
        /// recomputed on each read. A stored int that casts to None becomes b80. Any other int,
        /// even one the enum doesn't define, is cast through unchanged.
        /// </summary>
        public LarguraImpressoMobile LarguraImpressoMobile 
        {
            get{LarguraImpressoMobile largura_impressao;
            switch((LarguraImpressoMobile)LarguraBobinaImpressao)
            {
                case LarguraImpressoMobile.None:
                    largura_impressao = LarguraImpressoMobile.b80; 
                    break;
                default:
                    largura_impressao = (LarguraImpressoMobile)LarguraBobinaImpressao;
                    break;
            }
            return largura_impressao;}
        }
        #endregion
    }
}
