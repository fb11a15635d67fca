/*
 * Adds follow-up actions for the selected movements in the exit list: printing a simplified DANFE
 * label, opening delivery control, batch-printing documents by movement type, generating
 * production orders from a quote, opening the payment-merge form and generating service invoices.
 * Each action reads the selected item or items, calls a remote module contract through
 * `_service.Canal`, and then shows a report preview, navigates to another view or sends a message.
 * Actions that use the shared loader hide it in a `finally` block or a task continuation, so it is
 * cleared even when the call fails.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Autenticacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Controles;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Reflection;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Infrastructure;
using Otus.Infraestrutura.Memento;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Properties;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.Validations;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Interface;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Consignacoes.ViewModels;
using Otus.Modulo.Movimentacoes.Damdfes.ViewModels;
using Otus.Modulo.Movimentacoes.Introducao;
using Otus.Modulo.Movimentacoes.ListaPresentes;
using Otus.Modulo.Movimentacoes.ListaPresentes.ViewModels;
using Otus.Modulo.Movimentacoes.Platinum1;
using Otus.Modulo.Movimentacoes.Reports.DanfeSimplificadoEtiqueta;
using Otus.Modulo.Movimentacoes.Reports.LastroDocumento.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.Report;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.MesclarPagamentos;
using Prism.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Refreshes the selected movement and asks the consumer-invoice service to generate a note
        /// for its Id. `ObterNFe` turns the result into the input for the label report, which takes
        /// its top margin from the non-fiscal printer configuration. A failure at any step,
        /// including the refresh, shows only the exception message in a dialog.
        /// </summary>
        private async Task ImprimirDanfeSimplificadoEtiqueta()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo DANFE Simplificado - Etiqueta...");

                var movimentacaoAtual = await ObterItemSelecionadoAtualizado();

                var nfceAtual = _service.Canal((INotaFiscalConsumidorEletronicaModuleService c) => c.GerarNotaFiscalConsumidorEletronica(movimentacaoAtual.Id, null, false, true));

                var nfe = ObterNFe(nfceAtual);

                new RelatorioDanfeSimplificadoEtiqueta().ComNfeProc(nfe).ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior()).Processar().ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                // This sits in `finally`, so the loader is also removed after the catch shows an
                // error.
                LoaderProcessoService.EsconderLoader();
            }
        }


        private async Task ControleEntrega()
        {
            // Loads the module before the navigation below, which targets a view of that module by
            // name.
            _moduleManager.LoadModule("ControleEntregaModulo");
            var notaSelecionada = await ObterDtoItemSelecionado();

            // The `as` cast gives null when the selected DTO is not a `MovimentacaoDto`, and the
            // null check below stops there with a message.
            var mDto = notaSelecionada as MovimentacaoDto;

            if (HelperObject.IsNull(mDto))
            {
                DialogoFactory.MostrarDialogoConfirma("Não é possível criar controle de entrega da movimentação selecionada");
                return;
            }

            // The navigation callback is empty, so the outcome is not inspected, and the DTO is
            // handed over under the key "MovimentacaoDto".
            Navegar("ControleEntregaFichaAdicionarView",
                    navigationResult => { }, new NavigationParameters { { "MovimentacaoDto", mDto } });
        }

        /// <summary>
        /// The async lambda is stored as an `Action`, so it runs fire-and-forget and this method
        /// returns at the first await. Errors are caught inside the lambda. Each `Processar*` call
        /// receives the report built so far and returns it, so all selected movements end up in one
        /// preview. Types other than the four listed add nothing.
        /// </summary>
        public void ImprimirDav()
        {
            DevExpress.XtraReports.UI.XtraReport relatorio = null;

            Action imprimir = async () =>
            {
                try
                {
                    foreach (var item in MovimentacoesSelecionadas)
                    {
                        var movimentacao = await AtualizarDto(item.Dto);

                        if (item.Dto.Tipo == TipoMovimentacao.Dav)
                            relatorio = ProcessarImpressaoDav(relatorio, movimentacao);
                        else if (item.Dto.Tipo == TipoMovimentacao.Servico)
                            relatorio = ProcessarImpressaoDavOs(relatorio, movimentacao);
                        else if (item.Dto.Tipo == TipoMovimentacao.Orcamento)
                            relatorio = ProcessarImpressoOrcamento(relatorio, movimentacao);
                        else if (item.Dto.Tipo == TipoMovimentacao.NFCe)
                            relatorio = await ProcessarImpressoNotaFiscalEletronicaSaida(relatorio, movimentacao);
                    }

                    // Marshalled to the main thread because the code after an await may not be on
                    // the UI thread. `?.` skips the preview when no selected item matched a
                    // printable type.
                    ThreadPrincipal.Executar(() => relatorio?.ShowPreviewDialog());
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            };

            imprimir();
        }

        private async Task GerarOrdemProducaoMovimentacao()
        {
            var orcamento = Itens.Selecionado;

            // Any answer other than Yes cancels the whole action.
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a ordem de produção para todos os itens do orçamento número {orcamento.Dto.Numero}?") != System.Windows.MessageBoxResult.Yes)
                return;

            // A No answer makes this false, and only the service then acts on the flag.
            var gerarOrdemProducaoMateriaPrimaProduzida = DialogoFactory.MostrarDialogoSimNao("Gerar ordem de produção para as matérias-primas que precisam ser produzidas?") == System.Windows.MessageBoxResult.Yes;

            LoaderProcessoService.MostrarLoader("Processando...");

            // `ContinueWith` hides the loader whether the service call succeeds or faults. The
            // awaited task is the continuation itself, so a fault from the service does not
            // surface here.
            await _service.Canal((IOrdemProducaoModuleService x) => x.GerarOrdensProducaoMovimentacaoAsync(orcamento.Dto.Id, gerarOrdemProducaoMateriaPrimaProduzida)).ContinueWith(x => { LoaderProcessoService.EsconderLoader(); });
        }

        public async Task MesclarPagamentos()
        {
            try
            {
                // The merge data is fetched first and wrapped in a new view model, which is passed
                // to the form under the key "MesclarPagamentosViewModel".
                MesclarPagamentosDto mesclarPagamentoDto = await _service.Canal((IMovimentacaoSaidaModuleService service) => service.ObterMesclarPagamentos());

                Navegar("MesclarPagamentosFichaView", navigationResult =>
                {
                }, new NavigationParameters { { "MesclarPagamentosViewModel", new MesclarPagamentosViewModel(mesclarPagamentoDto) } });
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }

        }

        public async Task EnviarSefazGerarNfse()
        {
            try
            {
                // The answer is used twice: as the transmit flag sent to the service and to pick
                // the follow-up branch below.
                MessageBoxResult transmitir =  DialogoFactory.MostrarDialogoSimNao("Transmitir as notas beforo de consultar resultado?");

                LoaderProcessoService.MostrarLoader();

                // Generates the notes for the single selected item, using the locally stored exit
                // account plan and cost centre.
                var retorno = await _service.Canal((INotaFiscalServicoModuleService s) => s.GerarNotasFiscaisServico(Itens.Selecionado.Dto.Id, transmitir == System.Windows.MessageBoxResult.Yes, DadosSistema.ObterPlanoContaSaidaLocal(), DadosSistema.ObterCentroCustoSaidaLocal()));

                if(transmitir == System.Windows.MessageBoxResult.No)
                {
                    // When not transmitting, the user only gets a confirmation, with no printing
                    // or email.
                    DialogoFactory.MostrarDialogoConfirma("NFSes geradas com sucesso!");
                }
                    
                if (transmitir == System.Windows.MessageBoxResult.Yes)
                {
                    // Emails are prepared only when transmission was requested and contingency
                    // errors came back. In that case every returned item gets one, so 3 returned
                    // items with 1 error give 3 messages.
                    if (retorno.ErrosContingencia.Count > 0)
                    {
                        foreach (var mov in retorno.Itens)
                        {
                            var envioEmail = new EnvioEmailMovimentacaoService(mov);

                            // Starts from null for each item so each email carries only its own
                            // note's report.
                            DevExpress.XtraReports.UI.XtraReport relatorio = null;

                            relatorio = await ProcessarImpressoNotaServico(relatorio, mov);

                            envioEmail.Relatorio = relatorio;
                            envioEmail.OrigemAcao = OrigemAcao.Tela;

                            ViewModelMessage.Instance.Send(ToKeys.AlterarParametrosEnvioEmailEventHandlerView, envioEmail);
                        }
                    }
                }
                    

                // Runs after both branches, so the list reflects the generated notes.
                AtualizaListaComItemCorrente();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
