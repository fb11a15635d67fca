/*
 * Editable form that wraps the generator DTO in two tabs, one for the period and accountant and
 * one for other settings. Both step view models get the same DTO instance.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    
    public class GeradorArquivoLivroCaixaDigitalProdutorRuralFormulario : FormularioEditavel<GeradorArquivoLivroCaixaDigitalProdutorRuralDto> {
        
        public GeradorArquivoLivroCaixaDigitalProdutorRuralFormulario(GeradorArquivoLivroCaixaDigitalProdutorRuralDto dto)
            : base(dto) {
            AdicionarProjetarAbas(
                new Passo1AbaViewModel(new Passo1ViewModel(dto)),
                new Passo2AbaViewModel(new Passo2ViewModel(dto)));
        }
    }
}
