/*
 * View model for an open table on the table map. It adds a bindable Total and an opening time to
 * MesaViewModel and picks its colour from the delivery flag. The labels, the reservations and the
 * four forwarding commands all come from the base class.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaAbertaViewModel : MesaViewModel
    {
        public MesaAbertaViewModel(IEnumerable<ReservaMesaDto> reservas, long numero, long numeroMesaMobile, string tituloAutoAtendimento, decimal total,
            DateTime dataHoraAbertura, bool isDelivery, Action<MesaViewModel, bool> emitirConferencia = null,
            Action<MesaViewModel> emitirDocumentoFiscal = null,
            Action<MesaViewModel> navegarRestaurante = null) :
            base(reservas, numero, numeroMesaMobile, tituloAutoAtendimento, isDelivery, emitirConferencia, emitirDocumentoFiscal, navegarRestaurante)
        {
            Total = total;
            DataHoraAbertura = dataHoraAbertura;
            IsDelivery = isDelivery;
        }
        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        public DateTime DataHoraAbertura
        {
            get { return GetProperty(() => DataHoraAbertura); }
            set { SetProperty(() => DataHoraAbertura, value); }
        }

        /// <summary>
        /// Delivery tiles get the one delivery colour that every table state uses; other open
        /// tables get their own literal.
        /// </summary>
        public override string Cor => IsDelivery ? "#db0f42" : "#2d856a";
    }
}
