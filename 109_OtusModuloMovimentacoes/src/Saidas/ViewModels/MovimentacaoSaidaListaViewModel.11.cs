/*
 * A partial list view model for outgoing movements. It runs the status query for the selected
 * electronic document and, on a service fault, matches return codes in the fault text to choose
 * what to do next. It also exposes the visibility flags for per-item actions, each computed by a
 * Pode method. When the selection changes, SelecionadoOnPropertyChanged calls AtualizarLinks,
 * which raises change notifications so bound controls re-read every flag. After a status refresh,
 * DormirAsyncRecuperarFoco schedules AtualizarTela, which updates the flags, restores focus and
 * pumps messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Source;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Movimentacoes.Base.Views;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.ComponentModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        public override async Task ConsultarSituacao()
        {
            try
            {
                // Ativo is cleared for the duration of the query. The finally block sets it back
                // to true and hides the loader on every exit path, including the early returns
                // inside the FaultException handler.
                Ativo = false;
                LoaderProcessoService.MostrarLoader("Consultando situação...");

                // The service is chosen by the selected DTO's model string. Exactly "55" uses
                // INotaFiscalEletronicaSaidaModuleService, and any other value, including an empty
                // one, uses INotaFiscalConsumidorEletronicaModuleService.
                if (Itens.Selecionado.Dto.Modelo.Modelo == "55")
                {
                    await ConsultarSituacao<INotaFiscalEletronicaSaidaModuleService>(Itens.Selecionado.Dto);
                }
                else
                {
                    await ConsultarSituacao<INotaFiscalConsumidorEletronicaModuleService>(Itens.Selecionado.Dto);
                }
            }
            catch (FaultException ex)
            {
                // The fault is matched on its message text. Return codes 216, 613 or 562 start the
                // key-correction flow. Code 217 starts it only when the observation of the last
                // history entry contains "539"; earlier history entries are not examined.
                if (ex.Message.Contains(@"Retorno da Consulta Situação: 216") ||
                    ex.Message.Contains(@"Retorno da Consulta Situação: 613") ||
                    ex.Message.Contains(@"Retorno da Consulta Situação: 562") ||
                    (ex.Message.Contains(@"Retorno da Consulta Situação: 217") && Itens.Selecionado.Dto.Historicos.LastOrDefault().Observacao.Contains("539")))
                {
                    string mensagem;
                    // The 217 branch gets the longer wording about duplicity with a different
                    // access key, and the other three codes share the shorter question. In both,
                    // the fault message comes first.
                    if (ex.Message.Contains(@"Retorno da Consulta Situação: 217"))
                    {
                        mensagem = $"{ex.Message}, porém a movimentação está rejeitada por duplicidade com diferença na Chave de Acesso, a movimentação selecionada está igual a já autorizada pela Sefaz?";
                    }
                    else
                    {
                        mensagem = $"{ex.Message}, a movimentação selecionada está igual a já autorizada pela Sefaz?";
                    }

                    // Any answer other than Yes stops here without changing the DTO.
                    var showMessage = DialogoFactory.MostrarDialogoSimNao(mensagem);
                    if (showMessage != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    // The key is filled by reference through the input dialog. Its last argument
                    // prefills ChaveAcessoCorreta from the last history entry only when that
                    // entry's observation contains "539"; otherwise the field starts empty.
                    var chaveAcesso = string.Empty;
                    // Anything other than OK cancels, and the stored access key is left untouched.
                    if (DialogoFactory.MostrarDialogoEntradaString(ref chaveAcesso, "Informe a chave de acesso correta", ex.Message, new DuvidaSugestao(), false, false, false, Itens.Selecionado.Dto.Historicos.LastOrDefault().Observacao.Contains("539") ? Itens.Selecionado.Dto.Historicos.LastOrDefault().ChaveAcessoCorreta : string.Empty) != MessageBoxResult.OK)
                    {
                        return;
                    }

                    // An empty input keeps the current ChaveAcesso, but the query below is still
                    // retried with it.
                    if (!string.IsNullOrEmpty(chaveAcesso))
                    {
                        Itens.Selecionado.Dto.ChaveAcesso = chaveAcesso;
                    }

                    // This re-runs the whole parameterless query, so the loader and Ativo are set
                    // again and the nested finally runs before the outer one. If the same fault
                    // returns, the user is asked again, and the loop lasts as long as they keep
                    // confirming.
                    await ConsultarSituacao();
                }
                else if (ex.Message.Contains(@"Retorno da Consulta Situação:"))
                {
                    // Any other status-query return reaches this branch. For an NFE movement the
                    // user may reopen it for editing with new numbering. For other types the last
                    // exception is shown through HelperException.
                    if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NFE)
                    {
                        // Only an explicit No cancels; any other dialog result goes on to open the
                        // form.
                        if (DialogoFactory.MostrarDialogoSimNao($"{ex.Message}. Deseja editar a movimentação e gerar nova numeração?") == MessageBoxResult.No)
                            return;

                        // The DTO is fetched again from the service rather than taken from the
                        // list. It is passed through Limpar and then opened in the add form,
                        // together with the main view model type of the selected item.
                        var dto = (await ObterDtoItemSelecionado()).Limpar();
                        NavegarFicha(typeof(NotaFiscalEletronicaSaidaFichaAdicionarView).Name, Itens.Selecionado.ViewModel.ObterTipoViewModelPrincipal(), dto);
                    }
                    else
                    {
                        HelperException.ShowLastException(ex);
                    }
                }
                else
                {
                    // For faults without the status-return prefix, the selected row is reloaded
                    // and updated in the list before the message appears, so the list already
                    // shows the server's current state.
                    var dto = await ObterDtoItemSelecionado();
                    Itens.Atualizar(dto);
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            }
            catch (Exception exception)
            {
                // Non-fault exceptions only show their message. The list is not refreshed.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                Ativo = true;
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Batch transmission needs both the permission to maintain outgoing NF-e documents and a
        /// selection that passes the pending check below.
        /// </summary>
        protected override bool PodeTransmitirNfeSelecionadas()
        {
            var podeEditarNota = PodeManterNotaFiscalEletronicaSaida();
            var podeTransmitirNota = PodeEfetivarNotasFiscaisEletronicasSelecionadas();
            return podeEditarNota && podeTransmitirNota;
        }

        /// <summary>
        /// Returns true only when at least one movement is checked, every checked movement is NFE,
        /// and every checked situation, resolved by its code, implements IPendente. Example: three
        /// checked NFE movements with two pending gives false.
        /// </summary>
        private bool PodeEfetivarNotasFiscaisEletronicasSelecionadas()
        {
            // A null or empty list ends the check early, so the selection is never inspected.
            if (HelperObject.IsNull(Itens) || !Itens.Data.Any())
                return false;

            if (MovimentacoesSelecionadas.Any())
            {
                if (MovimentacoesSelecionadas.All(x => x.Dto.Tipo == TipoMovimentacao.NFE))
                {
                    return MovimentacoesSelecionadas.All(x => (SituacoesMovimentacao.ObterPorCodigo(x.Dto.Situacao.Codigo) is IPendente));
                }
            }
            
            return false;
        }

        /// <summary>
        /// The "more" option is hidden when every flag in this list is false. Flags such as
        /// TransmitirNfeVisivel and AdicionarCartaCorrecaoVisivel are not part of the list, so they
        /// never make it visible.
        /// </summary>
        public override Visibility ExibirOpcaoMaisNasAcoesItemLista
        {
            get
            {
                if (!ImprimirDuplicataVisivel &&
                    !ImprimirCarneVisivel &&
                    !ImprimirNotaPromissoriaVisivel &&
                    !ImprimirComprovanteEntregaVisivel &&
                    !ImprimirComprovanteDevolucaoVisivel &&
                    !ConsultarSituacaoVisivel &&
                    !VerificarQuantidadesVisivel &&
                    !ImprimirDavOs40ColunasVisivel &&
                    !ImprimirDav40ColunasVisivel &&
                    !ImprimirOrcamento40ColunasVisivel &&
                    !GerarOrdemProducaoVisivel &&
                    !ImprimirRomaneio40ColunasVisivel &&
                    !ImprimirRelatorioSeparacaoItens40ColunasVisivel &&
                    !ImprimirRomaneioVisivel &&
                    !ImprimirEtiquetaVolumeVisivel &&
                    !ImprimirPreviewDocumentoFiscalEletronicoVisivel &&
                    !ImprimirDanfeSimplifcadoeEtiquetaVisivel &&
                    !EnviarEmailVisivel &&
                    !ImprimirEtiquetaObjetosVisivel &&
                    !ImprimirTicketTrocaVisivel &&
                    !AbrirTelaFormacaoPrecoVendaVisivel &&
                    !ImprimirEtiquetaVisivel &&
                    !RecriarXmlVisivel &&
                    !CriarControleEntregaVisivel &&
                    !TransformarOrcamentoEmDavEDavOsVisivel &&
                    !TransformarDavEmDavOsVisivel &&
                    !SepararArquivosVisivel &&
                    !CompartilharWhatsAppVisivel &&
                    !ImprimirReduzidoVisivel &&
                    !ImprimirDavReduzidoDuplicadoVisivel &&
                    !ImprimirDavOsReduzidoDuplicadoVisivel &&
                    !ExibirAnexosVisivel &&
                    !PararNotificacaoVisivel &&
                    !ImprimirPedidoCompraConferenciaEntradaVisivel &&
                    !ImprimirDecomposicaoVisivel &&
                    !AbrirApoioEstrategicoVendaVisivel &&
                    !ImprimirItensDevolvidosVisivel &&
                    !AlterarSituacaoVisivel &&
                    !GerarFaturaFiscalVisivel)
                {
                    // Hidden rather than Collapsed, so the control still keeps its layout space.
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Each flag calls its Pode method on every read and nothing is cached. Bound controls only
        /// see a new value when a change notification is raised, as AtualizarLinks does.
        /// </summary>
        public bool ImprimirDuplicataVisivel { get { return PodeImprimirDuplicata(); } }
        public bool ConsultarSituacaoVisivel { get { return PodeConsultarSituacao(); } }
        public bool ImprimirComprovanteEntregaVisivel { get { return PodeImprimirComprovanteEntrega(); } }
        public bool ImprimirComprovanteDevolucaoVisivel { get { return PodeImprimirComprovanteDevolucao(); } }
        public bool ImprimirCarneVisivel { get { return PodeImprimirCarne(); } }
        public bool ImprimirNotaPromissoriaVisivel { get { return PodeImprimirNotaPromissoria(); } }
        public bool AdicionarCartaCorrecaoVisivel { get { return PodeAdicionarCartaCorrecao(); } }
        public bool TransmitirNfeVisivel { get { return PodeTransmitirNfe(); } }
        public bool VerificarQuantidadesVisivel { get { return PodeVerificarQuantidades(); } }
        public bool ImprimirDavOs40ColunasVisivel { get { return PodeImprimirDavOs40Colunas(); } }
        public bool ImprimirDav40ColunasVisivel { get { return PodeImprimirDav40Colunas(); } }
        public bool ImprimirOrcamento40ColunasVisivel { get { return PodeImprimirOrcamento40Colunas(); } }
        public bool GerarOrdemProducaoVisivel { get { return PodeGerarOrdemProducao(); } }
        /// <summary>
        /// This flag and ImprimirRomaneioVisivel both call PodeImprimirRomaneio, so they always
        /// hold the same value.
        /// </summary>
        public bool ImprimirRomaneio40ColunasVisivel { get { return PodeImprimirRomaneio(); } }
        public bool ImprimirRelatorioSeparacaoItens40ColunasVisivel { get { return PodeImprimirRelatorioSeparacaoItens40Colunas(); } }
        public bool ImprimirRomaneioVisivel { get { return PodeImprimirRomaneio(); } }
        public bool ImprimirPreviewDocumentoFiscalEletronicoVisivel { get { return PodeImprimirPreviewDocumentoFiscalEletronico(); } }
        public bool ImprimirDanfeSimplifcadoeEtiquetaVisivel { get { return PodeImprimirDanfeSimplificadoEtiqueta(); } }
        public bool RecriarXmlVisivel { get { return PodeRecriarXml(); } }
        public bool TransmitirNfseVisivel { get { return PodeTransmitirNfse(); } }
        public bool TransmitirNfceVisivel { get { return PodeTransmitirNfce(); } }
        public bool MesclarPagamentosVisivel { get { return PodeMesclarPagamentos(); } }
        public bool CancelarPorSubstituicaoVisivel { get { return PodeCancelarPorSubstituicao(); } }
        public bool CriarControleEntregaVisivel { get { return PodeCriarControleEntrega(); } }
        public bool CompartilharWhatsAppVisivel { get { return PodeCompartilharWhatsApp(); } }
        public bool ExibirAnexosVisivel { get { return PodeExibirAnexos(); } }
        public bool ImprimirContratoVisivel { get { return PodeImprimirContrato(); } }
        public bool GerarFaturaFiscalVisivel { get { return PodeGerarFaturaFiscal(); } }
        /// <summary>
        /// Constant false, so this action never contributes to ExibirOpcaoMaisNasAcoesItemLista.
        /// The same holds for the two constant flags further down.
        /// </summary>
        public bool AbrirTelaFormacaoPrecoVendaVisivel { get { return false; } }
        public bool ImprimirEtiquetaVisivel { get { return PodeImprimirEtiqueta(); } }
        public bool EnviarEmailVisivel { get { return PodeEnviarEmail(); } }
        public bool ImprimirReduzidoVisivel { get { return PodeImprimirReduzido(); } }
        public bool ImprimirDavReduzidoDuplicadoVisivel { get { return PodeDavImprimirReduzidoDuplicado(); } }
        public bool ImprimirDavOsReduzidoDuplicadoVisivel { get { return PodeDavOsImprimirReduzidoDuplicado(); } }
        public bool ImprimirPedidoCompraConferenciaEntradaVisivel { get { return false; } }
        public bool ImprimirDecomposicaoVisivel { get { return false; } }
        public bool AbrirApoioEstrategicoVendaVisivel { get { return PodeAbrirApoioEstrategicoVenda(); } }
        public bool ImprimirItensDevolvidosVisivel { get { return PodeImprimirItensDevolvidos(); } }
        public bool AlterarSituacaoVisivel { get { return PodeAlterarSituacao(); } }
        /// <summary>
        /// Item selection is always allowed in this list.
        /// </summary>
        public override bool PodeSelecionarItem => true;

        /// <summary>
        /// Single-item transmission complements PodeTransmitirNfeSelecionadas. As soon as any
        /// movement is checked this returns false, and the batch check decides instead.
        /// </summary>
        protected override bool PodeTransmitirNfe()
        {
            // The checks short-circuit left to right, so Itens is known to be non-null and the
            // selection valid before Selecionado.Dto is read. The maintain permission is evaluated
            // last.
            return !MovimentacoesSelecionadas.Any() && HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NFE && (SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo) is IPendente) && PodeManterNotaFiscalEletronicaSaida();
        }

        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a property name exactly equal to "Selecionado" triggers the refresh; the
            // comparison is ordinal and case-sensitive.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
                return;

            AtualizarLinks();
        }

        /// <summary>
        /// Raises a notification for each listed flag so bindings call the getters again. A flag
        /// the view should update on selection change has to be added here as well.
        /// </summary>
        private void AtualizarLinks()
        {
            RaisePropertyChanged(() => ImprimirNotaPromissoriaVisivel);
            RaisePropertyChanged(() => ImprimirDuplicataVisivel);
            RaisePropertyChanged(() => ConsultarSituacaoVisivel);
            RaisePropertyChanged(() => ImprimirComprovanteEntregaVisivel);
            RaisePropertyChanged(() => ImprimirComprovanteDevolucaoVisivel);
            RaisePropertyChanged(() => EnviarEmailVisivel);
            RaisePropertyChanged(() => ImprimirCarneVisivel);
            RaisePropertyChanged(() => ImprimirDanfeSimplifcadoeEtiquetaVisivel);
            RaisePropertyChanged(() => AdicionarCartaCorrecaoVisivel);
            RaisePropertyChanged(() => TransmitirNfeVisivel);
            RaisePropertyChanged(() => FaturarDocumentoAuxiliarVisivel);
            RaisePropertyChanged(() => FaturarDocumentoAuxiliarParaNotaManualVisivel);
            RaisePropertyChanged(() => MesclarDocumentoAuxiliarOrdemServicoVisivel);
            RaisePropertyChanged(() => MesclarDocumentoAuxiliarVendaVisivel);
            RaisePropertyChanged(() => MesclarOrcamentoVisivel);
            // ExibirOpcaoMaisNasAcoesItemLista is raised along with the flags it aggregates, so
            // the "more" option is re-evaluated in the same pass.
            RaisePropertyChanged(() => ExibirAcoesItemLista);
            RaisePropertyChanged(() => ExibirOpcaoMaisNasAcoesItemLista);
            RaisePropertyChanged(() => VisualizarMovimentacaoVisivel);
            RaisePropertyChanged(() => VerificarQuantidadesVisivel);
            RaisePropertyChanged(() => ImprimirDavOs40ColunasVisivel);
            RaisePropertyChanged(() => ImprimirDav40ColunasVisivel);
            RaisePropertyChanged(() => ImprimirOrcamento40ColunasVisivel);
            RaisePropertyChanged(() => GerarOrdemProducaoVisivel);
            RaisePropertyChanged(() => TransmitirNfseVisivel);
            RaisePropertyChanged(() => TransmitirNfceVisivel);
            RaisePropertyChanged(() => MesclarPagamentosVisivel);
            RaisePropertyChanged(() => ImprimirPreviewDocumentoFiscalEletronicoVisivel);
            RaisePropertyChanged(() => RecriarXmlVisivel);
            RaisePropertyChanged(() => CancelarPorSubstituicaoVisivel);
            RaisePropertyChanged(() => DuplicarMovimentacaoVisivel);
            RaisePropertyChanged(() => TransformarOrcamentoEmDavEDavOsVisivel);
            RaisePropertyChanged(() => TransformarDavEmDavOsVisivel);
            RaisePropertyChanged(() => ImprimirTicketTrocaVisivel);
            RaisePropertyChanged(() => ImprimirEtiquetaObjetosVisivel);
            RaisePropertyChanged(() => AbrirTelaFormacaoPrecoVendaVisivel);
            RaisePropertyChanged(() => ImprimirEtiquetaVisivel);
            RaisePropertyChanged(() => CriarControleEntregaVisivel);
            RaisePropertyChanged(() => SepararArquivosVisivel);
            RaisePropertyChanged(() => CompartilharWhatsAppVisivel);
            RaisePropertyChanged(() => ImprimirReduzidoVisivel);
            RaisePropertyChanged(() => ImprimirDavReduzidoDuplicadoVisivel);
            RaisePropertyChanged(() => ImprimirDavOsReduzidoDuplicadoVisivel);
            RaisePropertyChanged(() => PararNotificacaoVisivel);
            RaisePropertyChanged(() => FaturarServicosDavOsVisivel);
            RaisePropertyChanged(() => AbrirApoioEstrategicoVendaVisivel);
            RaisePropertyChanged(() => GerarFaturaFiscalVisivel);
            RaisePropertyChanged(() => ImprimirItensDevolvidosVisivel);
            RaisePropertyChanged(() => AlterarSituacaoVisivel);
        }

        /// <summary>
        /// The situation argument is ignored. The refresh is handed to DormirSync with a value of
        /// 100 and AtualizarTela as the callback.
        /// </summary>
        protected override void DormirAsyncRecuperarFoco(SituacaoMovimentacao situacao = null)
        {
            DormirSync(100, AtualizarTela);
        }

        /// <summary>
        /// First the flags are refreshed, then focus is restored and pending messages are
        /// processed, so the re-rendered actions are in place before focus returns.
        /// </summary>
        private void AtualizarTela()
        {
            AtualizarLinks();
            RecuperarFoco();
            ProcessMessages();
        }

        #region Acoes

        /// <summary>
        /// Kept under the actions region but computed in the same way as the other flags, and
        /// raised in AtualizarLinks.
        /// </summary>
        public bool FaturarDocumentoAuxiliarVisivel
        {
            get
            {
                // The null and SelecionadoValido checks come first so that
                // PodeFaturarDocumentoAuxiliar only ever receives the DTO of a valid selection.
                return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && PodeFaturarDocumentoAuxiliar(Itens.Selecionado.Dto);
            }
        }

        #endregion
    }
}
