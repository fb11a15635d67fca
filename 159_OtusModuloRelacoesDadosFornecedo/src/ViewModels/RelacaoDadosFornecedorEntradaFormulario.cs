/*
 * Form that wraps one relation DTO and shows a single tab holding an item view model built over
 * that same DTO.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacaoDadosFornecedorEntradaFormulario : FormularioEntity<RelacaoDadosFornecedorEntradaDto>
    {
        public RelacaoDadosFornecedorEntradaFormulario(RelacaoDadosFornecedorEntradaDto dto)
            : base(dto)
        {
            // Dto is assigned by the base constructor, so it is already set when this line builds
            // the tab.
            AdicionarProjetarAbas(new RelacaoDadosFornecedorEntradaAbaViewModel(new RelacaoDadosFornecedorEntradaViewModel(Dto)));
        }
    }
}
