/*
 * Extends the NFC-e fiscal menu for fuel stations with three report options appended after the
 * four PAF entries. Two of them print straight through the emitter service. The pending fuel
 * report is taken from the left panel, which is why the constructor keeps a second selector
 * besides the one passed to the base.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuFiscalPafNfcePosto : PainelMenuFiscalPafNfce
    {
        private readonly IEmissorService _emissorService;
        /// <summary>
        /// Left-hand selector; the base only receives the right-hand one as Seletor, which it uses
        /// for navigation.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelMenuFiscalPafNfcePosto()
        {

        }

        public PainelMenuFiscalPafNfcePosto(IImpressoraNaoFiscalService impressoraNaoFiscalService
            , IEventPublisher eventPublisher
            , IArquivoAuxiliarService arquivoAuxiliarService
            , ISessaoService sessaoService
            , IEnvioPafEcfService envioPafEcfService
            , IProdutoServicoRepositoryRead produtoServicoRepositoryRead
            , IWService service
            , Seletor<IPainel> seletor
            , IEmissorService emissorService
            , Seletor<IPainel> seletorEsquerdo)
            : base(impressoraNaoFiscalService, eventPublisher, arquivoAuxiliarService, sessaoService, envioPafEcfService, produtoServicoRepositoryRead, service, seletor)
        {
            _emissorService = emissorService;
            _seletorEsquerdo = seletorEsquerdo;
        }

        protected override void AdicionarOpcoes()
        {
            // The base inserts its entries at indexes 0 to 3 first, so these three are added after
            // them.
            base.AdicionarOpcoes();

            AdicionarOpcaoEncerrantes();
            AdicionarOpcaoEncerrantesPeriodo();
            AdicionarOpcaoAbastecimentosPendentes();
        }

        private void AdicionarOpcaoEncerrantes()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Relatório de encerrantes")
                .ComDescricaoDetalhada("Imprimir controle de encerrantes")
                .ComAcao(() =>
                {
                    // Prints at once on click, with no panel or loader in between.
                    _emissorService.ImprimirRelatorioGerencialEncerrantes();
                })
                .Build());
        }

        /// <summary>
        /// Unlike the plain report, this option only navigates to
        /// PainelRelatorioEncerrantesPorPeriodo and prints nothing itself.
        /// </summary>
        private void AdicionarOpcaoEncerrantesPeriodo()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Relatório de encerrantes por período")
                .ComDescricaoDetalhada("Imprimir controle de encerrantes por período")
                .ComAcao(() => Seletor.Selecionar<PainelRelatorioEncerrantesPorPeriodo>())
                .Build());
        }

        private void AdicionarOpcaoAbastecimentosPendentes()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Abastecimentos Pendentes")
                .ComDescricaoDetalhada("Imprimir abastecimentos pendentes")
                .ComAcao(() =>
                {
                    // The PainelEsquerdoPosto is fetched from the left selector on each click, so
                    // the printed list reflects the pending fills at that moment.
                    _emissorService.ImprimirRelatorioGerencialAbastecimentosPendentes(_seletorEsquerdo.Get<PainelEsquerdoPosto>().ObterRelatorioAbastecimentosPendentes());
                })
                .Build());
        }
    }
}
