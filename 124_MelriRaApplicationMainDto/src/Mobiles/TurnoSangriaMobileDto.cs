/*
 * Carries one shift withdrawal entry for the mobile side: the Especie text, an amount, a note and
 * the roll width for its printout. The constructor sets both strings to empty so they never start
 * null, while Valor starts at 0.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class TurnoSangriaMobileDto
    {
        #region Private

        private string especie;

        private string observacao;

        #endregion

        #region Propertys

        [DataMember]
        public virtual string Especie
        {
            get { return especie; }
            set { especie = value; }
        }

        [DataMember]
        public virtual decimal Valor { get; set; }

        [DataMember]
        public virtual string Observacao
        {
            get { return observacao; }
            set { observacao = value; }
        }

        [DataMember]
        public int LarguraBobinaImpressao { get; set; }

        /// <summary>
        /// Derived on each read from LarguraBobinaImpressao. A value that casts to None falls back
        /// to b80. Any other int passes through the cast, which doesn't check that the enum defines
        /// it.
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

        public TurnoSangriaMobileDto()
        {
            especie = string.Empty;
            observacao = string.Empty;
        }
    }
}
