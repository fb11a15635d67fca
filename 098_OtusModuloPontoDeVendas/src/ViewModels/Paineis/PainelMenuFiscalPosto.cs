/*
 * ECF fiscal menu for fuel stations that adds the closing-meter report and the pending fuel report
 * at list indexes 13 and 14 from its constructor. It receives both selectors: the right-hand one
 * goes to the base, and the left-hand one is captured only inside the pending report action.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuFiscalPosto : PainelMenuFiscal
    {
        public PainelMenuFiscalPosto(IEcfService ecfService, IEventPublisher eventPublisher, IArquivoAuxiliarService arquivoAuxiliarService, ISessaoService sessaoService, IEnvioPafEcfService envioPafEcfService, IProdutoServicoRepositoryRead produtoServicoRepositoryRead, IWService service, Seletor<IPainel> seletorEsquerdo, Seletor<IPainel> seletorDireito) : base(ecfService, eventPublisher, arquivoAuxiliarService, sessaoService, envioPafEcfService, produtoServicoRepositoryRead, service, seletorDireito)
        {
            // The fixed index 13 relies on the base constructor having already filled Lista with
            // at least thirteen entries, so items added or removed there shift where these two
            // land.
            Lista.Inserir(13, ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Relatório de Encerrantes")
                .ComDescricaoDetalhada("Imprimir controle de encerrantes")
                .ComAcao(() =>
                {
                    // Both prints go through the base ExecutarFuncao with a status message,
                    // instead of calling the ECF directly.
                    ExecutarFuncao("Imprimindo controle de encerrantes", () =>
                    {
                        EcfService.ImprimirRelatorioGerencialEncerrantes();
                    });
                })
                .Build());
            Lista.Inserir(14, ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Abastecimentos Pendentes")
                .ComDescricaoDetalhada("Imprimir abastecimentos pendentes")
                .ComAcao(() =>
                {
                    ExecutarFuncao("Imprimindo abastecimentos pendentes", () =>
                    {
                        // The left PainelEsquerdoPosto is looked up at click time, not when the
                        // menu is built.
                        EcfService.ImprimirRelatorioGerencialAbastecimentosPendentes(seletorEsquerdo.Get<PainelEsquerdoPosto>().ObterRelatorioAbastecimentosPendentes());
                    });
                })
                .Build());
        }
    }
}
