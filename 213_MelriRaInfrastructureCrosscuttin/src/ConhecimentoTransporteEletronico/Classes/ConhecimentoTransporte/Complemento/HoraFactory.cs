/*
 * Builds the delivery-time part the same way: SetarTipoHora, SetarHora and SetarHoraFim fill
 * fields that Criar reads once to choose a ComHoraBase subtype. A time never set stays
 * TimeSpan.Zero.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    using System;
    using Infrastructure.Crosscutting.Enum;
    using TiposEntrega;

    public class HoraFactory
    {
        TipoHora _tipoHora;
        TimeSpan _hora;
        TimeSpan _horaFim;

        public HoraFactory SetarTipoHora(TipoHora tipoHora)
        {
            _tipoHora = tipoHora;
            return this;
        }

        public HoraFactory SetarHora(TimeSpan hora)
        {
            _hora = hora;
            return this;
        }

        public HoraFactory SetarHoraFim(TimeSpan horaFim)
        {
            _horaFim = horaFim;
            return this;
        }

        public ComHoraBase Criar()
        {
            switch (_tipoHora)
            {
                case TipoHora.SemHora:
                    return new SemHora();

                case TipoHora.NoInicio:
                case TipoHora.NoFim:
                case TipoHora.NoHorario:
                    // NoInicio, NoFim and NoHorario differ only by the enum's numeric value, which
                    // is passed on as the time type; _horaFim is not used on this path.
                    return ComHora.Criar().ComHoraProgramada(_hora).ComTipoHorario((int)_tipoHora);

                case TipoHora.NoIntervalo:
                    return NoInter.Criar().ComHoraInicio(_hora).ComHoraFim(_horaFim);

                default:
                    // Any value outside the five listed members, such as an out-of-range cast
                    // integer, throws here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
