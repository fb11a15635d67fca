/*
 * Plain settable data object behind IEcfDescontoAcrescimo, pairing an EcfTipo.DescontoAcrescimo
 * kind with a decimal Valor.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfDescontoAcrescimo : IEcfDescontoAcrescimo
    {
        public EcfTipo.DescontoAcrescimo Tipo { get; set; }
        public decimal Valor { get; set; }

        public EcfDescontoAcrescimo()
        {
            // A new instance defaults to AcrescimoPercentual with zero Valor.
            Tipo = EcfTipo.DescontoAcrescimo.AcrescimoPercentual;
            Valor = 0;
        }
    }
}
