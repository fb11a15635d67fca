/*
 * Describes one custom field: its code, label, field name and the two modules it belongs to. The
 * free mask text is reduced to a Mascara value while the object is built.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.CamposPersonalizados
{
    public class CampoPersonalizado
    {
        public CampoPersonalizado(int codigo, string descricao, string campo, string mascara, Modulo modulo, Modulo moduloOrigem)
        {
            Codigo = codigo;
            Descricao = descricao;
            Campo = campo;
            ValidarMascara(mascara);
            Modulo = modulo;
            ModuloOrigem = moduloOrigem;
        }

        /// <summary>
        /// Checks run in the order DataHora, Inteiro, Numerico, and the first match wins. DataHora
        /// and Numerico match when the mask occurs inside that value's description, Inteiro only on
        /// exact equality, and anything else becomes Texto.
        /// </summary>
        private void ValidarMascara(string mascara)
        {
            if (Mascara.DataHora.GetDescriptionEnum().Contains(mascara))
            {
                Mascara = Mascara.DataHora;

                return;
            }

            if (mascara == Mascara.Inteiro.GetDescriptionEnum())
            {
                Mascara = Mascara.Inteiro;

                return;
            }

            if (Mascara.Numerico.GetDescriptionEnum().Contains(mascara))
            {
                Mascara = Mascara.Numerico;

                return;
            }

            Mascara = Mascara.Texto;
        }

        public int Codigo { get; private set; }
        public string Descricao { get; private set; }
        public string Campo { get; private set; }
        public Mascara Mascara { get; set; }
        public Modulo Modulo { get; private set; }
        public Modulo ModuloOrigem { get; private set; }
    }
}
