/*
 * Wizard form that wraps one generator DTO in seven step tabs. Each tab pairs an Aba view model,
 * which holds its caption, with a step view model, and the tabs are added in step order.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class GeradorArquivoEfdContribuicaoFormulario : FormularioEntity<GeradorArquivoEfdContribuicaoDto>
    {
        public GeradorArquivoEfdContribuicaoFormulario(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
            // Every step receives the same Dto instance, so the values each step copies back in
            // AtualizarDto accumulate on one object.
            this.AdicionarProjetarAbas(new Passo1AbaViewModel(new Passo1ViewModel(Dto)),
                                       new Passo2AbaViewModel(new Passo2ViewModel(Dto)),
                                       new Passo3AbaViewModel(new Passo3ViewModel(Dto)),
                                       new Passo4AbaViewModel(new Passo4ViewModel(Dto)),
                                       new Passo5AbaViewModel(new Passo5ViewModel(Dto)),
                                       new Passo6AbaViewModel(new Passo6ViewModel(Dto)),
                                       new Passo7AbaViewModel(new Passo7ViewModel(Dto)));
        }
    }
}
