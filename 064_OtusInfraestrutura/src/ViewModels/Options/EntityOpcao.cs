/*
 * Shared base for paged options that holds the IWService its subclasses call from
 * ExecutarPesquisa.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public abstract class EntityOpcao : OpcaoPaginacao
	{
		protected readonly IWService _service;

		protected EntityOpcao(IWService service)
		{
			_service = service;
		}
	}
}
