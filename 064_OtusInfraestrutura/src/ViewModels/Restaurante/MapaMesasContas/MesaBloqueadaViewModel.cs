/*
 * View model for a blocked table: it adds a bindable Total to MesaViewModel and overrides only the
 * colour, and the commands and labels come from the base class.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaBloqueadaViewModel : MesaViewModel
    {
        public MesaBloqueadaViewModel(IEnumerable<ReservaMesaDto> reservas, long numero, long numeroMesaMobile, string tituloAutoAtendimento, decimal total, bool isDelivery, Action<MesaViewModel, bool> emitirConferencia = null,
            Action<MesaViewModel> emitirDocumentoFiscal = null,
            Action<MesaViewModel> navegarRestaurante = null) :
            base(reservas, numero, numeroMesaMobile, tituloAutoAtendimento, isDelivery, emitirConferencia, emitirDocumentoFiscal, navegarRestaurante)
        {
            Total = total;
        }
        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        /// <summary>
        /// Delivery tiles share the common delivery colour; non-delivery blocked tables use their
        /// own literal.
        /// </summary>
        public override string Cor => IsDelivery ? "#db0f42" : "#ab1f1f";
    }
}
