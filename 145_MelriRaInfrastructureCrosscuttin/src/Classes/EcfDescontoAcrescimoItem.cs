/*
 * Settable data object behind IEcfDescontoAcrescimoItem, with the same kind and Valor pair as
 * EcfDescontoAcrescimo plus an int NumeroItem.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfDescontoAcrescimoItem : IEcfDescontoAcrescimoItem
    {
        public int NumeroItem { get; set; }
        public EcfTipo.DescontoAcrescimo Tipo { get; set; }
        public decimal Valor { get; set; }

        public EcfDescontoAcrescimoItem()
        {
            // A new instance starts with NumeroItem 0, AcrescimoPercentual and zero Valor until
            // the caller sets them.
            NumeroItem = 0;
            Tipo = EcfTipo.DescontoAcrescimo.AcrescimoPercentual;
            Valor = 0;
        }
    }
}
