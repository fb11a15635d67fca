/*
 * Editable form over the inventory parameters DTO. On construction it adds the information tab,
 * built over the same DTO, as its first tab, which is the tab other code later finds by position.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
    public class GeradorArquivoInventarioFormulario : FormularioEditavel<GeradorArquivoInventarioDto>
    {
        public GeradorArquivoInventarioFormulario(GeradorArquivoInventarioDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new InformacaoGeradorInventarioAbaViewModel(new InformacaoGeradorInventarioViewModel(dto)));
        }
    }
}
