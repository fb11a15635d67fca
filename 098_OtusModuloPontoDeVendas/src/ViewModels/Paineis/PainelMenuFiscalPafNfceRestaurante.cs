/*
 * Extends the NFC-e fiscal menu for restaurants with an open tables option and a transfers report.
 * The report is fetched from the restaurant module service on a background task, formatted into
 * text lines with a heading added, and sent to the non-fiscal printer. Meanwhile the loader and
 * the ExecutandoAcao flag mark the action as running. A continuation on the caller's
 * synchronization context hides the loader, clears the flag, and then either reports a failure or
 * returns to the previous panel.
 */
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuFiscalPafNfceRestaurante : PainelMenuFiscalPafNfce
    {
        public PainelMenuFiscalPafNfceRestaurante()
        {

        }

        public PainelMenuFiscalPafNfceRestaurante(IImpressoraNaoFiscalService impressoraNaoFiscalService
            , IEventPublisher eventPublisher
            , IArquivoAuxiliarService arquivoAuxiliarService
            , ISessaoService sessaoService
            , IEnvioPafEcfService envioPafEcfService
            , IProdutoServicoRepositoryRead produtoServicoRepositoryRead
            , IWService service
            , Seletor<IPainel> seletor)
            : base(impressoraNaoFiscalService, eventPublisher, arquivoAuxiliarService, sessaoService, envioPafEcfService, produtoServicoRepositoryRead, service, seletor)
        {

        }

        protected override void AdicionarOpcoes()
        {
            // Keeps the four PAF entries at the top; the restaurant options are added after them.
            base.AdicionarOpcoes();

            AdicionarOpcaoMesasAbertasPafNfce();
            AdicionarOpcaoTransferenciaMesas();
        }

        private void AdicionarOpcaoTransferenciaMesas()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao($"Transf. {DadosSistema.TipoRestaurante}s")
                .ComDescricaoDetalhada($"Imprimir transferências de {DadosSistema.TipoRestaurante}")
                .ComAcao(ImprimirRelatorioTransferenciaMesaConta)
                .Build());
        }

        private async void ImprimirRelatorioTransferenciaMesaConta()
        {
            // The loader and ExecutandoAcao are set on the calling thread before the work starts
            // and are reset together in the continuation.
            LoaderProcessoService.MostrarLoader($"Emitindo transferências de {DadosSistema.TipoRestaurante}");
            ExecutandoAcao = true;
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Errors from the service call, formatting or printing are caught below and
                    // shown through ShowLastException.
                    var itensTransferidos = await Service.Canal((IRestauranteModuleService service) => service.ObterItensTransferidos());
                    var lista = RelatorioGerencialRestauranteService.RetornarInformacoesRelatorioGerencialTransferencias(itensTransferidos).ToList();
                    // The heading goes to index 0 and a 40-hyphen separator to index 1, above the
                    // report lines. With a plural of "Mesas", the heading reads TRANSFERENCIA DE
                    // MESAS.
                    lista.Insert(0, $"Transferencia de {DadosSistema.TipoMesaContaPlural}".ToUpper());
                    lista.Insert(1, "".PadRight(40, '-'));
                    ImpressoraNaoFiscalService.Imprimir(lista);
                }
                catch (System.Exception ex)
                {
                    ex.ShowLastException("", false);
                }
            }).ContinueWith((task) =>
            {
                // Runs on the scheduler taken from the synchronization context that was current
                // when the method started, so UI state is touched on that thread.
                // FromCurrentSynchronizationContext throws when there is none, so the action must
                // start on the UI thread.
                LoaderProcessoService.EsconderLoader();
                ExecutandoAcao = false;
                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message, false);
                    return;
                }
                // Returns to the previous panel only when the task did not fault.
                Seletor.Voltar();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected void AdicionarOpcaoMesasAbertasPafNfce()
        {
            Lista.Adicionar(ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao($"{DadosSistema.TipoMesaContaPlural} abertas")
                .ComDescricaoDetalhada($"Imprimir {DadosSistema.TipoMesaContaPlural} abertas")
                .ComAcao(() => Seletor.Selecionar<PainelMesasAbertasPafNfce>())
                .Build());
        }
    }
}
