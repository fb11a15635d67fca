/*
 * View model for a table with no consumption yet: it adds a bindable Total to MesaViewModel and
 * overrides only the colour, with commands and labels from the base class.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaSemConsumoViewModel : MesaViewModel
    {
        public MesaSemConsumoViewModel(IEnumerable<ReservaMesaDto> reservas, long numero, long numeroMesaMobile, string tituloAutoAtendimento, decimal total, bool isDelivery, Action<MesaViewModel, bool> emitirConferencia = null,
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
        /// Delivery tiles share the common delivery colour; non-delivery tables in this state use
        /// their own literal.
        /// </summary>
        public override string Cor => IsDelivery ? "#db0f42" : "#bd5215";
    }
}
