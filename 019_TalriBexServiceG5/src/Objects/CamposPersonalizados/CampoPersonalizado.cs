/*
 * Custom field definition whose Mascara setter rewrites one enum value before storing it.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.CamposPersonalizados
{
    public class CampoPersonalizado
    {
        private Mascara _mascara;

        public int Id { get; set; }
        public string Descricao { get; set; }
        public Mascara Mascara
        {
            get
            {
                return _mascara;
            }
            set
            {
                // Mascara.Decimal is stored as the member with underlying value 2; every other
                // value, even an undefined one, is kept unchanged.
                _mascara = (Mascara)((value != Mascara.Decimal) ? (int)value : 2);
            }
        }
        public Modulo Modulo { get; set; }
        public bool Impresso { get; set; }
    }
}
