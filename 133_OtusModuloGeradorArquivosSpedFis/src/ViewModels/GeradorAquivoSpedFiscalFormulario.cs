/*
 * Form for the Sped Fiscal generator that wraps a GeradorArquivoSpedFiscalDto and, on
 * construction, adds eight step tabs, each pairing a tab view model with a step view model built
 * over the form's Dto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class GeradorAquivoSpedFiscalFormulario : FormularioEntity<GeradorArquivoSpedFiscalDto>
    {
        public GeradorAquivoSpedFiscalFormulario(GeradorArquivoSpedFiscalDto dto)
            : base(dto)
        {
            AdicionarAbas();
        }

        private void AdicionarAbas()
        {
            // The base constructor runs first, so Dto is read only after base(dto) has handled it;
            // the tabs are passed in list order, step 1 through step 8, and every step view model
            // receives the same Dto property value.
            AdicionarProjetarAbas(new List<IAbaViewModelBase>
                                 {
                                     new Passo1AbaViewModel(new Passo1ViewModel(Dto)),
                                     new Passo2AbaViewModel(new Passo2ViewModel(Dto)),
                                     new Passo3AbaViewModel(new Passo3ViewModel(Dto)),
                                     new Passo4AbaViewModel(new Passo4ViewModel(Dto)),
                                     new Passo5AbaViewModel(new Passo5ViewModel(Dto)),
                                     new Passo6AbaViewModel(new Passo6ViewModel(Dto)),
                                     new Passo7AbaViewModel(new Passo7ViewModel(Dto)),
                                     new Passo8AbaViewModel(new Passo8ViewModel(Dto))
                                });
        }
    }
}
