/*
 * Builds an inventory form with a single annual-inventory tab. The tab wraps a detail view model
 * that receives the search callback and the print service, so a search started in the tab calls
 * back into whoever created the form.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Types;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    public class InventarioFormulario : Formulario
    {
        public InventarioFormulario(Action<GeradorArquivoInventarioDto> pesquisarInventario, IImpressaoRelatorioService impressaoRelatorioService)
        {
            AdicionarProjetarAbas(new IAbaViewModelBase[]
            { 
                new InventarioAnualDetalheAbaViewModel(new InventarioAnualDetalheViewModel(pesquisarInventario, impressaoRelatorioService)), 
            });
        } 
    }

}
