/*
 * ECF fiscal menu for restaurants that appends an open tables option and a transfers report after
 * the base constructor's items. The report runs on a background task: it waits for the ECF,
 * fetches transferred items from the restaurant module service and hands the formatted lines to
 * the ECF service. A continuation on the caller's synchronization context then hides the loader
 * and either shows a failure or navigates back.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces; using Otus.Infraestrutura.Models; using Otus.Infraestrutura.Models.Icones; using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuFiscalRestaurante : PainelMenuFiscal
    {
        public PainelMenuFiscalRestaurante(IEcfService ecfService
            , IEventPublisher eventPublisher
            , IArquivoAuxiliarService arquivoAuxiliarService
            , ISessaoService sessaoService
            , IEnvioPafEcfService envioPafEcfService
            , IProdutoServicoRepositoryRead produtoServicoRepositoryRead
            , IWService service
            , Seletor<IPainel> seletor)
            : base(ecfService, eventPublisher, arquivoAuxiliarService, sessaoService, envioPafEcfService, produtoServicoRepositoryRead, service, seletor)
        {
            // Added in the constructor after the base constructor has built its list, so these two
            // end up last.
            AdicionarOpcaoMesasAbertas();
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
            LoaderProcessoService.MostrarLoader($"Emitindo transferências de {DadosSistema.TipoRestaurante}");
            ExecutandoAcao = true;
            await Task.Factory.StartNew(async () =>
            {
                // Called before the try block, so only failures from fetching and printing reach
                // the catch below.
                EcfService.AguardarEcfCarregado();
                try
                {
                    var itensTransferidos = await Service.Canal((IRestauranteModuleService service) => service.ObterItensTransferidos());
                    // The lines go to the ECF unchanged; unlike the NFC-e variant, no heading or
                    // separator is inserted here.
                    EcfService.ImprimirRelatorioGerencialTransfereciasMesaConta(RelatorioGerencialRestauranteService.RetornarInformacoesRelatorioGerencialTransferencias(itensTransferidos));
                }
                catch (System.Exception ex)
                {
                    ex.ShowLastException("", false);
                }
            }).ContinueWith((task) =>
            {
                // The loader and ExecutandoAcao are reset whether or not the task faulted, while
                // going back happens only on success.
                LoaderProcessoService.EsconderLoader();
                ExecutandoAcao = false;
                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message, false);
                    return;
                }
                Seletor.Voltar();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
