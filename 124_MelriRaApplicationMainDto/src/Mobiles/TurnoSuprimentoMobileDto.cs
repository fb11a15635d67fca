/*
 * Carries an amount and a print roll width for a shift supply entry on the mobile side. Valor
 * starts at 0, and nothing here limits its sign.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class TurnoSuprimentoMobileDto
    {
        #region Propertys

        [DataMember]
        public virtual decimal Valor { get; set; }

        [DataMember]
        public int LarguraBobinaImpressao { get; set; }

        /// <summary>
        /// Follows the same rule as the other mobile print DTOs: a stored value that casts to None
        /// yields b80, and every other int is cast straight through.
        /// </summary>
        public LarguraImpressoMobile LarguraImpressoMobile
        {
            get
            {
                LarguraImpressoMobile largura_impressao;
                switch ((LarguraImpressoMobile) LarguraBobinaImpressao)
                {
                    case LarguraImpressoMobile.None:
                        largura_impressao = LarguraImpressoMobile.b80;
                        break;
                    default:
                        largura_impressao = (LarguraImpressoMobile) LarguraBobinaImpressao;
                        break;
                }
                return largura_impressao;
            }
        }
        #endregion
    }
}
