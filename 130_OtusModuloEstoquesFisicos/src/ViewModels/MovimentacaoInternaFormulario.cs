/*
 * Builds the form for an internal movement DTO and registers its one tab, which wraps a view model
 * built from the form's Dto and the given service.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
	public class MovimentacaoInternaFormulario : FormularioEntity<EstoqueFisicoMovimentacaoInternaDto>
    {
	    public MovimentacaoInternaFormulario(EstoqueFisicoMovimentacaoInternaDto dto, IWService service)
			:base(dto)
		{
			AdicionarProjetarAbas(
                    new MovimentacaoInternaAbaViewModel(new MovimentacaoInternaViewModel(Dto, service)));
		}
	}
}
