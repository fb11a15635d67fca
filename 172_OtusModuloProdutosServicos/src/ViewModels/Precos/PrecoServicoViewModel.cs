/*
 * Price view model for services, adding nothing to the base and passing it no component source.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Globalization;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
	public class PrecoServicoViewModel : PrecoViewModel
	{
		public PrecoServicoViewModel(ProdutoServicoEmpresaDto dto)
			: base(dto, null)
		{
		}
	}
}
