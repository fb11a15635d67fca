/*
 * View model for a reserved table; it keeps the reservations and the callbacks but adds no total.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaReservadaViewModel : MesaViewModel
    {
        /// <summary>
        /// Passing 0 as the mobile number leaves NumeroMesaMobile empty, so MostrarNumeroMesaMobile
        /// returns Collapsed for every reserved tile.
        /// </summary>
        public MesaReservadaViewModel(IEnumerable<ReservaMesaDto> reservas, long numero, string tituloAutoAtendimento, bool isDelivery, Action<MesaViewModel, bool> emitirConferencia = null,
            Action<MesaViewModel> emitirDocumentoFiscal = null, Action<MesaViewModel> navegarRestaurante = null) : base(reservas, numero, 0, tituloAutoAtendimento, isDelivery, emitirConferencia, emitirDocumentoFiscal,
            navegarRestaurante)
        {
        }
        public override string Cor => IsDelivery ? "#db0f42" : "#6d3b8f";
    }
}
