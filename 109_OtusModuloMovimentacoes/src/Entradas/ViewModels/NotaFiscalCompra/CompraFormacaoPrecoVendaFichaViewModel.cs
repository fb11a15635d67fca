/*
 * Generic base for a sale-price formation form. When navigation parameters arrive, it takes the
 * "dto" entry as TDto, stores it in Dto and calls the subclass's ProjectedAsViewModel. Any
 * exception is shown through HelperException instead of being rethrown.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
	public abstract class CompraFormacaoPrecoVendaFichaViewModel<TDto> : NavigationBase where TDto : class
	{
		protected readonly IWService _service;

		protected CompraFormacaoPrecoVendaFichaViewModel(IWService service)
			: base("Formação de preço de venda")
		{
			_service = service;
			ParametroInformado += OnParametroInformado;
		}

		private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
		{
			try
			{
				// An entry of another type becomes null through the cast, and that null is still
				// stored and projected.
				var dto = navigationParameters["dto"] as TDto;

				Dto = dto;
				ProjectedAsViewModel();
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		public TDto Dto { get; private set; }



		public abstract void ProjectedAsViewModel();

		public override void Dispose()
		{
			// Unhooking here stops a disposed instance from still reacting to later parameters.
			ParametroInformado -= OnParametroInformado;
			base.Dispose();
		}
	}
} 
