/*
 * A payer block that carries only the toma indicator. ComIndicadorTomador stores the integer value
 * of the enum in the inherited Toma field.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador
{
    public class Toma3 : TomaBase
    {
        public static Toma3 Criar()
        {
            return new Toma3();
        }

        public Toma3 ComIndicadorTomador(TipoTomador tomador)
        {
            Toma = (int)tomador;
            return this;
        }
    }
}
