/*
 * The semHora choice, which carries no fields of its own; the constructor fixes TipoHorario at 0.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class SemHora : ComHoraBase
    {
        /// <summary>
        /// Sem hora definida
        /// </summary>
        public SemHora()
        {
            this.TipoHorario = 0;
        }
    }
}
