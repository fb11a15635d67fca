/*
 * A search panel lists local electronic invoice documents and acts on the selected one through
 * keyboard commands that are also shown as ribbon items: cancel, transmit, print, email, exchange
 * ticket, and reopen with Enter. Each command pairs an action with a guard that reads the selected
 * movement's situation code, so the available commands follow the document's status. Printing
 * fetches the authorized XML through the service channel and reprints either the cancellation or
 * the DANFE. For emitted notes with deferred-payment installments, it then builds a carnê and
 * prints it in a layout chosen by the paper roll width. Enter either refuses the document or hands
 * its movement to the fiscal document panel for a new transmission, then navigates back.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Requests.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SituacaoNfce = MelriRa.Infrastructure.Crosscutting.Enum.SituacaoNfce;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaNotaFiscalEletronica : PainelBuscaBase<PainelBuscaNotaFiscalEletronica, DocumentoFiscalEletronicoLocal, InformacaoBuscaNotaFiscalEletronica>, IAtalhos, IMenuRibbon
    {
        #region Fields
        /// <summary>
        /// Emitter service used for cancelling, transmitting, reprinting, emailing and the
        /// fueling-link check; its Tipo also takes part in the cancel guard.
        /// </summary>
        private readonly INfceService _emissorService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// A second selector, used only to reach PainelEsquerdoPosto for the communication check in
        /// fuel-station mode; navigation itself goes through the base Seletor.
        /// </summary>
        protected readonly Seletor<IPainel> _seletorEsquerdo;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every service, Service and all five commands unassigned; only the other
        /// constructor creates the commands.
        /// </summary>
        public PainelBuscaNotaFiscalEletronica()
        {
        }

        public PainelBuscaNotaFiscalEletronica(IWService service, Seletor<IPainel> seletor, INfceService emissorService, IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo) : base(seletor)
        {
            _emissorService = emissorService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _seletorEsquerdo = seletorEsquerdo;
            Service = service;
            // Each command binds a key gesture to an action and a guard that decides whether it
            // can run. MenuRibbon reads these same objects, so it depends on this constructor
            // having assigned them.
            DelCommand = new CustomDelegateCommand(new KeyGestureCustom(Key.Delete), CancelarNotaFiscalEletronica, PodeCancelarNotaFiscalEletronica);
            CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(Key.P), ImprimirNotaFiscalEletronica, PodeImprimirNotaFiscalEletronica);
            CtrlTCommand = new CustomDelegateCommand(new KeyGestureControl(Key.T), TransmitirNotaFiscalEletronica, PodeTransmitirNotaFiscalEletronica);
            CtrlECommand = new CustomDelegateCommand(new KeyGestureControl(Key.E), EnviarEmail, PodeEnviarEmail);
            CtrlICommand = new CustomDelegateCommand(new KeyGestureControl(Key.I), ImprimirTicketTroca, PodeImprimirTicketTroca);
            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoFiscalEletronico>.Criar());
        }
        #endregion

        #region Properties
        public IWService Service { get; protected set; }

        /// <summary>
        /// Also returned as ToolTip, so the ribbon tooltip and the panel title always match.
        /// </summary>
        public override string Titulo => "Abrir NF-e";
        #endregion

        #region Methods
        private bool PodeCancelarNotaFiscalEletronica()
        {
            // In fuel-station mode with an emitter whose Tipo is not EmissaoEcf, cancellation is
            // blocked whenever the left posto panel's check returns false, whatever the document's
            // status.
            if (DadosSistema.IsPostoCombustivel && _emissorService.Tipo != TipoMovimentacao.EmissaoEcf && !_seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarSemComunicacaoPostoService())
            {
                return false;
            }

            // Only an Emitida document can be cancelled; a missing selection disables the command.
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)SituacaoNfce.Emitida;
        }

        private void CancelarNotaFiscalEletronica()
        {
            // Answering No changes nothing. Unlike transmit and email, the list is not cleared
            // afterwards.
            if (DialogoFactory.MostrarDialogoSimNao($"Cancelar NF-e número {Lista.ItemSelecionado.Movimentacao.Numero}?") == MessageBoxResult.Yes)
            {
                _emissorService.CancelarVenda(Lista.ItemSelecionado.Movimentacao);
            }
        }

        private bool PodeTransmitirNotaFiscalEletronica()
        {
            // Transmission is offered for five pending-type situations: AguardandoTransmissao,
            // EmAcesso, Salva, AguardandoImpressaoOffline and AguardandoEnvioEnderecoEletronico.
            // Emitida and Cancelada are excluded.
            return Lista.PossuiItemSelecionado && (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.AguardandoTransmissao ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.EmAcesso ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.Salva ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.AguardandoImpressaoOffline ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.AguardandoEnvioEnderecoEletronico);
        }

        private void TransmitirNotaFiscalEletronica()
        {
            _emissorService.TransmitirNfceEmSituacaoAguardando(Lista.ItemSelecionado.Movimentacao);
            // The list is cleared after transmitting, so the old row and its situation are not
            // left on screen.
            Limpar();
        }

        private bool PodeImprimirNotaFiscalEletronica()
        {
            // Printing is allowed for Emitida, AguardandoTransmissao and Cancelada documents.
            return Lista.PossuiItemSelecionado && (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.Emitida ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.AguardandoTransmissao ||
                                                   Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.Cancelada);
        }

        private void ImprimirNotaFiscalEletronica()
        {
            try
            {
                if (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo.Equals((int)SituacaoNfce.Cancelada))
                {
                    // Cancelled path: the service returns the movement with its cancelled XML
                    // filled in as a GZip-compressed Base64 string, which is decoded and
                    // deserialized into an NFeProc.
                    var movimentoRetorno = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(Lista.ItemSelecionado.Movimentacao));
                    var xml = (MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.NFeProc)HelperXml.StringXmlToObject(movimentoRetorno.XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString(), typeof(NFeProc));

                    // The cancellation print happens only when the returned history holds a
                    // Cancelada entry. Either way this path returns early, so no carnê is printed
                    // for a cancelled note.
                    if (HelperObject.IsNotNull(movimentoRetorno.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == (int)SituacaoNfce.Cancelada)))
                    {
                        _emissorService.ImprimirCancelamentoNfe(xml, movimentoRetorno);
                    }

                    return;
                }

                // Emitted or pending path: the movement is refetched with its authorized XML and
                // the DANFE is reprinted before any installment handling.
                var movimentoRetornoEmitida = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(Lista.ItemSelecionado.Movimentacao));
                _emissorService.ReimprimirDanfe(movimentoRetornoEmitida);

                // Only receipts that are not à vista and whose payment species is VendaPrazo count
                // as installments. For example, a sale paid in cash plus three VendaPrazo receipts
                // yields three parcels.
                var parcelas = movimentoRetornoEmitida.PagamentosRecebimentos.OfType<RecebimentoDto>().Where(a => !a.AVista && a.EspeciePagamento?.Codigo == (int)EspeciePagamento.VendaPrazo).ToListEmptyWhenNull();

                // No deferred installments means only the DANFE is printed.
                if (parcelas == null || !parcelas.Any())
                {
                    return;
                }

                // Customer name, formatted CPF/CNPJ and main address come from the refetched
                // movement's Pessoa, not from the list item.
                var dadosConsumidor = DadosConsumidorRelatorioCarne.Criar()
                    .ComNome(movimentoRetornoEmitida.Pessoa.Nome)
                    .ComCpfCnpjFormatado(movimentoRetornoEmitida.Pessoa.CpfCnpjFormatado)
                    .ComEnderecoToText(movimentoRetornoEmitida.Pessoa.EnderecoPrincipal.ToText);

                // Each installment keeps its own order, due date, value and reference, in the
                // order the receipts were returned.
                var parcelasRelatorio = parcelas.Select(x => DadosParcelaRelatorioCarne.Criar()
                        .ComOrdem(x.Ordem)
                        .ComVencimento(x.DataVencimento)
                        .ComValor(x.Valor)
                        .ComReferencia(x.Referencia)).
                    ToListEmptyWhenNull();

                // The note number and emission timestamp head the carnê alongside the customer and
                // parcel data.
                var dados = RelatoriosEmissor.RetornarDadosRelatorioCarne(movimentoRetornoEmitida.Numero, movimentoRetornoEmitida.DataHoraEmissao, dadosConsumidor, parcelasRelatorio);

                ImprimirCarneVendaPrazo(dados);
            }
            catch (Exception ex)
            {
                // Any failure, from the service call through printing, is reported in a dialog.
                // Copies printed before the failure stay printed.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Two independent settings decide the copies: the establishment copy and the customer
        /// copy. With both on, two reports print, the establishment copy first; with both off,
        /// nothing prints. A null report returns at once.
        /// </summary>
        private void ImprimirCarneVendaPrazo(DadosRelatorioCarne40Colunas dadosRelatorio)
        {
            if (dadosRelatorio is null)
            {
                return;
            }

            // Any roll size other than 80 mm uses the 56/57/58 mm layouts. For example, a 58 mm
            // roll with both settings on prints ParcelamentoViaEstabelecimento56Mm57Mm58Mm and
            // then ParcelamentoViaCliente56Mm57Mm58Mm.
            if (DadosSistema.TamanhoBobina != TamanhoBobina._80_mm)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var relatorioIterno = new ParcelamentoViaEstabelecimento56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(relatorioIterno);
                }
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var relatorioExterno = new ParcelamentoViaCliente56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(relatorioExterno);
                }
            }
            else
            {
                // With an 80 mm roll, the same two settings select the 79/80 mm layouts.
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var relatorio = new ParcelamentoViaEstabelecimento79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(relatorio);
                }
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var relatorioExterno = new ParcelamentoViaCliente79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(relatorioExterno);
                }
            }
        }

        private bool PodeImprimirTicketTroca()
        {
            // The exchange ticket is offered only for Emitida documents.
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)Enum.SituacaoNfce.Emitida;
        }

        private void ImprimirTicketTroca()
        {
            try
            {
                var movimento = Lista.ItemSelecionado.Movimentacao;

                // Paper width picks the report class, using the same rule as the carnê: anything
                // other than 80 mm takes the narrow layout. The list item's movement is printed
                // directly, without refetching it from the service.
                var relatorio = DadosSistema.TamanhoBobina != TamanhoBobina._80_mm ?
                    (IRelatorio)new RelatorioTicketTroca56Mm57Mm58Mm(movimento, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) :
                    (IRelatorio)new RelatorioTicketTroca79Mm80Mm(movimento, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Being async void, this method must handle its own errors: the catch shows any exception,
        /// and the finally clears the list whether the email succeeded or failed.
        /// </summary>
        private async void EnviarEmail()
        {
            try
            {
                // The movement is refetched so the email carries the authorized XML instead of the
                // list item's copy.
                var movimentoRetornoEmitida = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(Lista.ItemSelecionado.Movimentacao));
                await _emissorService.EnviarEmailNotaFiscalConsumidorEletronica(movimentoRetornoEmitida);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                Limpar();
            }
        }

        private bool PodeEnviarEmail()
        {
            // Email is offered only for Emitida documents, the same rule as the exchange ticket.
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == (short)SituacaoNfce.Emitida;
        }

        /// <summary>
        /// Enter with no selection does nothing. Destruida, Cancelada and
        /// AguardandoAssinarCancelamento documents are ignored silently, and other situations may
        /// start a new transmission.
        /// </summary>
        public override void EnterMethod()
        {
            var itemSelecionado = Lista.ItemSelecionado;

            if (HelperObject.IsNull(itemSelecionado))
            {
                return;
            }

            switch (itemSelecionado.Movimentacao.Situacao.Codigo)
            {
                case (short)SituacaoNfce.Destruida:
                case (short)SituacaoNfce.Cancelada:
                case (short)SituacaoNfce.AguardandoAssinarCancelamento:
                    break;
                case (short)SituacaoNfce.Emitida:
                    // An Emitida document with any item carrying a fueling reference is refused
                    // with a message; otherwise it goes to a new transmission.
                    if (itemSelecionado.Movimentacao?.Itens?.Any(x => !string.IsNullOrEmpty(x.AbastecimentoReferencia)) is true)
                    {
                        DialogoFactory.MostrarDialogoConfirma("A NF-e possui abastecimento vinculado e não pode ser importada!");
                        break;
                    }

                    ProcessarNovaTransmissao();
                    break;
                default:
                    // For every other situation, only the first item with a fueling reference is
                    // checked, and the emitter service is asked whether a waiting movement with
                    // that fueling exists.
                    var itemAbastecimento = itemSelecionado.Movimentacao?.Itens?.FirstOrDefault(x => !string.IsNullOrEmpty(x.AbastecimentoReferencia));
                    var possuiAbastecimento = false;
                    try
                    {
                        if (HelperObject.IsNotNull(itemAbastecimento))
                        {
                            possuiAbastecimento = _emissorService.VerificarExistenciaMovimentacaoAguardandoComAbastecimento(itemAbastecimento.AbastecimentoReferencia);
                        }
                    }
                    catch (Exception)
                    {
                        // If the check throws, the document is treated as linked to a fueling and
                        // refused, so a failed lookup never starts a new transmission.
                        possuiAbastecimento = true;
                    }

                    if (possuiAbastecimento)
                    {
                        // The message points the user to Ctrl+T, which transmits the same movement
                        // instead of re-emitting it.
                        DialogoFactory.MostrarDialogoConfirma("A NF-e possui abastecimento vinculado e não pode ser importada, a mesma deve ser transmitida através da opção 'Ctrl+T - Transmitir'");
                        break;
                    }

                    ProcessarNovaTransmissao();
                    break;
            }
        }

        /// <summary>
        /// After the user confirms the new numbering, every item of the selected movement is
        /// modified in place to point to the sale department's reference. The movement is then
        /// handed to PainelDocumentoFiscal, and the selector goes back. Answering No leaves items
        /// and navigation untouched.
        /// </summary>
        private void ProcessarNovaTransmissao()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Uma nova transmissão da NF-e irá gerar nova numeração. Continuar?") == MessageBoxResult.Yes)
            {
                var departamentoDevolucao = DadosSistema.ObterDepartamentoVenda();

                foreach (var item in Lista.ItemSelecionado.Movimentacao.Itens)
                {
                    item.DepartamentoReferencia = departamentoDevolucao.DepartamentoVendaReferencia;
                }

                Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(Lista.ItemSelecionado.Movimentacao);
                Seletor.Voltar();
            }
        }

        #region Atalhos
        /// <summary>
        /// Only Enter is listed here; the other shortcuts are shown through MenuRibbon. A new list
        /// is built on each read.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Abrir a nota fiscal eletrônica (NF-e)",
        };

        public CustomDelegateCommand DelCommand { get; set; }

        public CustomDelegateCommand CtrlPCommand { get; set; }

        public CustomDelegateCommand CtrlTCommand { get; set; }

        public CustomDelegateCommand CtrlECommand { get; set; }

        public CustomDelegateCommand CtrlICommand { get; set; }

        /// <summary>
        /// This panel's own gesture is built with KeyGestureControl around F10, the same gesture
        /// type the Ctrl commands use.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.F10);
        public string ToolTip => Titulo;
        #endregion

        /// <summary>
        /// Focus is restored after every selection change, so keyboard shortcuts keep reaching the
        /// panel.
        /// </summary>
        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, DocumentoFiscalEletronicoLocal item)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, item);
            RecuperarFoco();
        }

        public override void Load()
        {
            base.Load();
            // When the setting is on, the search is prefilled with the configured number of most
            // recent records; otherwise the list starts empty apart from what the base Load does.
            if (DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
            {
                Informacao.PesquisarUltimosRegistros(DadosSistema.QuantidadeRegistrosCarregarBuscaMovimentacoes);
            }
        }

        #region MenuRibbon
        /// <summary>
        /// Each item takes its label from the command's gesture description, so the ribbon always
        /// matches the real key bindings. The order here, with Transmit before Print, differs from
        /// the constructor's. A new list is built on each read.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho(DelCommand.KeyGesture.Descricao, "Cancelar", DelCommand, "Cancelar a nota fiscal eletrônica (NF-e)"),
            new ItemMenuAtalho(CtrlTCommand.KeyGesture.Descricao, "Transmitir", CtrlTCommand, "Transmitir a nota fiscal eletrônica (NF-e)"),
            new ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand, "Imprimir a nota fiscal eletrônica (NF-e)"),
            new ItemMenuAtalho(CtrlECommand.KeyGesture.Descricao, "Enviar e-mail", CtrlECommand, "Enviar e-mail da nota fiscal eletrônica (NF-e)"),
            new ItemMenuAtalho(CtrlICommand.KeyGesture.Descricao, "Imprimir ticket de troca", CtrlICommand, "Imprimir ticket de troca com dados da nota fiscal eletrônica original"),
        };
        #endregion
        #endregion
    }
}
