/*
 * Ties the generic quitação ficha base to the payment side, using QuitacaoDto,
 * QuitacaoPagamentoViewModel, IPagamentoModuleService and PagamentoDto, and passes the injected
 * IWService straight to the base.
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using Infraestrutura.ViewModels;

    public class QuitacaoPagamentoFichaViewModel : FichaBaseQuitacao<QuitacaoDto, QuitacaoPagamentoViewModel, IPagamentoModuleService, PagamentoDto>
    {
        public QuitacaoPagamentoFichaViewModel(IWService service) : base(service)
        {
        }
    }
}
