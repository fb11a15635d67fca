/*
 * Groups a table account's items, its credit entries and its reservation for the mobile side. The
 * constructor fills all three, so a new instance has empty sequences and a non-null Reserva.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class MesaContaMobileDto : BaseDto
	{
		public MesaContaMobileDto()
		{
			Itens = Enumerable.Empty<ItemMesaContaMobileDto>();
			ItensMesaContaCredito = Enumerable.Empty<MesaContaCreditoMobileDto>();
			Reserva = new ReservaMesaMobileDto();
		}

		public IEnumerable<ItemMesaContaMobileDto> Itens
		{
			get;
			set;
		}

		public IEnumerable<MesaContaCreditoMobileDto> ItensMesaContaCredito
		{
			get;
			set;
		}
        
        public ReservaMesaMobileDto Reserva
        {
            get;
            set;
        }
	}
}
