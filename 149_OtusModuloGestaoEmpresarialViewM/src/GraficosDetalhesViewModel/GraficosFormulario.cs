/*
 * Builds the charts form from three tabs (movements, accounts, and payments and receipts) and adds
 * them in that order. Each tab wraps its own detail view model, built with the same service and
 * process executor.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosFormulario : Formulario
    {
        public GraficosFormulario(IWService service, IExecutarProcessoService executarProcessoService)
        {
            AdicionarProjetarAbas(
                new GraficosMovimentacoesDetalheAbaViewModel(new GraficosMovimentacoesDetalheViewModel(service, executarProcessoService)),
                new GraficosContasDetalhesAbaViewModel(new GraficosContasDetalhesViewModel(service, executarProcessoService)),
                new GraficosPagamentosRecebimentosDetalhesAbaViewModel(new GraficosPagamentosRecebimentosDetalhesViewModel(service, executarProcessoService))
                );
        }
    }
}
