/*
 * Declares paired events on the generic factory. Each Antes event is a plain EventHandler with no
 * payload, while each Depois event carries its own typed arguments class. The pairs cover opening
 * the day and opening after a ReducaoZ, and the coupon's opening, sale and item discount or
 * surcharge, plus an Antes event for totalling.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        public event EventHandler AntesAbrirJornadaFiscalEvent;
        public event EventHandler AntesAbrirJornadaFiscalAposReducaoZEvent;

        /// <summary>
        /// Field-like events stay null until a handler is attached, so any code raising them must
        /// check for null first.
        /// </summary>
        public event EventHandler<EcfDepoisAbrirJornadaFiscalEventArgs> DepoisAbrirJornadaFiscalEvent;
        public event EventHandler<EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs> DepoisAbrirJornadaFiscalAposReducaoZEvent;

        public event EventHandler AntesAbrirCupomFiscalEvent;
        public event EventHandler<EcfDepoisAbrirCupomFiscalEventArgs> DepoisAbrirCupomFiscalEvent;

        public event EventHandler AntesVenderCupomFiscalEvent;
        public event EventHandler<EcfDepoisVenderCupomFiscalEventArgs> DepoisVenderCupomFiscalEvent;

        public event EventHandler AntesLancarDescontoAcrescimoItemCupomFiscalEvent;
        public event EventHandler<EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs> DepoisLancarDescontoAcrescimoItemCupomFiscalEvent;

        public event EventHandler AntesTotalizarCupomFiscalEvent;
    }
}
