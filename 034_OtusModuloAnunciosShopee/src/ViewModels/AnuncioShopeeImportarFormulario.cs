/*
 * Import form with one main tab, which wraps an AnuncioShopeeImportarViewModel built over the
 * given DTO.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeImportarFormulario : FormularioEntity<AnuncioDto>
{
    public AnuncioShopeeImportarFormulario(AnuncioDto dto) : base(dto)
	{
        AdicionarProjetarAbas(
		[
			new AnuncioShopeeImportarAbaViewModel(new AnuncioShopeeImportarViewModel(dto)),
		]);
    }
}
