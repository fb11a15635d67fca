/*
 * Lists locally stored NFC-e documents and acts on the selected one through key-bound commands:
 * cancel, transmit, print, e-mail and exchange-ticket printing. Each command pairs an action with
 * a predicate on the selected item's situation code, so what is offered follows the selection.
 * Printing fetches the movement with its compressed authorized XML through the Service channel.
 * For code 4 it prints the cancellation; for other codes it reprints the DANFE and may follow with
 * an installment booklet on the non-fiscal printer. Enter hands the selected movement to the
 * document panel for a new emission, unless a linked fueling blocks it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// The base type is closed over this panel, the local document type and the search-information
    /// type, which supplies Lista and Informacao.
    /// </summary>
    public class PainelBuscaNotaFiscalConsumidorEletronica : PainelBuscaBase<PainelBuscaNotaFiscalConsumidorEletronica, DocumentoFiscalEletronicoLocal, InformacaoBuscaNotaFiscalConsumidorEletronica>, IAtalhos,
        IPainelBusca, IPainelBuscaService<DocumentoFiscalEletronicoLocal>, IPainelLista<DocumentoFiscalEletronicoLocal>, IItemMenuRibbon, ITitulo, IMenuRibbon
    {
        /// <summary>
        /// Cancels, transmits, reprints and e-mails documents and checks for waiting fueling
        /// movements; its Tipo also gates cancellation on fuel stations.
        /// </summary>
        private readonly INfceService _emissorService;
        /// <summary>
        /// Receives the booklet copies and the exchange ticket.
        /// </summary>
        private readonly Infraestrutura.Interfaces.IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Kept apart from the base Seletor and used only to reach PainelEsquerdoPosto for the
        /// communication check before cancelling.
        /// </summary>
        protected readonly Seletor<IPainel> _seletorEsquerdo;

        /// <summary>
        /// Leaves the services, Service and every command null and sets no list header, so reading
        /// MenuRibbon on such an instance throws a NullReferenceException at DelCommand.KeyGesture.
        /// </summary>
        public PainelBuscaNotaFiscalConsumidorEletronica()
        {
        }

        /// <summary>
        /// The first selector goes to the base and is later used to reach PainelDocumentoFiscal and
        /// to navigate back; the second is stored as _seletorEsquerdo.
        /// </summary>
        public PainelBuscaNotaFiscalConsumidorEletronica(IWService service, Seletor<IPainel> seletor, INfceService emissorService
            , Infraestrutura.Interfaces.IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo) : base(seletor)
        {
            _emissorService = emissorService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _seletorEsquerdo = seletorEsquerdo;
            Service = service;

            // Each command binds a key gesture, an action and a predicate. The actions read
            // Lista.ItemSelecionado without a null check of their own and rely on their
            // predicates, which all require PossuiItemSelecionado.
            DelCommand = new CustomDelegateCommand(new KeyGestureCustom(System.Windows.Input.Key.Delete), CancelarNotaFiscalConsumidorEletronica, PodeCancelarNotaFiscalConsumidorEletronica);
            CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.P), ImprimirNotaFiscalConsumidorEletronica, PodeImprimirNotaFiscalConsumidorEletronica);
            CtrlTCommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.T), TransmitirNotaFiscalConsumidorEletronica, PodeTransmitirNotaFiscalConsumidorEletronica);
            CtrlECommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.E), EnviarEmail, PodeEnviarEmail);
            CtrlICommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.I), ImprimirTicketTroca, PodeImprimirTicketTroca);
            // Sets the list columns from the electronic fiscal document header definition.
            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoFiscalEletronico>.Criar());
        }

        /// <summary>
        /// Channel used to obtain a MovimentacaoDto with its authorized XML filled in, compressed
        /// with GZip, before printing or e-mailing.
        /// </summary>
        public IWService Service { get; protected set; }

        public override string Titulo { get { return "Abrir NFC-e"; } }

        /// <summary>
        /// Cancellation requires situation code 2. On a fuel station, unless the emitter type is
        /// Inventario, the left panel's check must also return true, or the command is disabled.
        /// </summary>
        private bool PodeCancelarNotaFiscalConsumidorEletronica()
        {
            if (DadosSistema.IsPostoCombustivel && _emissorService.Tipo != TipoMovimentacao.Inventario)
            {
                if (!_seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarSemComunicacaoPostoService())
                    return false;
            }

            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        private void CancelarNotaFiscalConsumidorEletronica()
        {
            // Only a Yes answer calls CancelarVenda; the list is not cleared afterwards.
            if (DialogoFactory.MostrarDialogoSimNao($"Cancelar NFC-e número {Lista.ItemSelecionado.Movimentacao.Numero}?") == MessageBoxResult.Yes)
                _emissorService.CancelarVenda(Lista.ItemSelecionado.Movimentacao);
        }

        private bool PodeTransmitirNotaFiscalConsumidorEletronica()
        {
            // Transmission is offered for situation codes 14, 6, 1, 11 and 13 only.
            return Lista.PossuiItemSelecionado &&
                   (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 14 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 6 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 1 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 11 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 13);
        }

        private void TransmitirNotaFiscalConsumidorEletronica()
        {
            // Limpar runs only after the call returns; nothing here catches an exception, so a
            // failed transmission skips it.
            _emissorService.TransmitirNfceEmSituacaoAguardando(Lista.ItemSelecionado.Movimentacao);
            Limpar();
        }

        private bool PodeImprimirNotaFiscalConsumidorEletronica()
        {
            // Printing is offered for codes 2, 14 and 4; code 4 takes the cancellation branch
            // below and the others reprint the DANFE.
            return Lista.PossuiItemSelecionado &&
                   (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 14 ||
                    Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 4);
        }

        private void ImprimirNotaFiscalConsumidorEletronica()
        {
            try
            {
                if (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo.Equals(4))
                {
                    // The returned movement carries the XML as Base64 of GZip data; it is decoded
                    // to a string and deserialized into NFeProc for the cancellation printout.
                    var movimentacao = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(Lista.ItemSelecionado.Movimentacao));

                    var notaFiscalAutorizada = (NFeProc)HelperXml.StringXmlToObject(
                        HelperString.DecodificarBase64CompactoGzipParaString(movimentacao.XmlTextoAutorizadoNfceCompactadoGZip),
                        typeof(NFeProc));

                    // The first history entry with situation 4 supplies the protocol and event
                    // time; without one nothing is printed and no message is shown.
                    var historico = movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 4);
                    if ((HelperObject.IsNotNull(historico)))
                    {
                        _emissorService.ImprimirCancelamentoNfce(notaFiscalAutorizada, historico.ProtocoloAutorizacao, historico.DataHoraRegistroEvento);
                    }
                }
                else
                {
                    // Reprints the DANFE first, so it is printed even if the booklet steps below
                    // fail.
                    var movimentacao = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(Lista.ItemSelecionado.Movimentacao));
                    _emissorService.ReimprimirDanfe(movimentacao);

                    // Only receivables not paid à vista whose payment species code is 3 become
                    // booklet installments. For example, a sale with one such receivable of 50 and
                    // one à vista receivable of 30 yields a one-installment booklet of 50.
                    var rec = movimentacao.PagamentosRecebimentos.OfType<RecebimentoDto>()
                        .Where(a => a.AVista == false &&
                        a.EspeciePagamento?.Codigo == 3)
                        .ToListEmptyWhenNull();

                    // With no qualifying receivable the method ends after the DANFE.
                    if (rec == null || !rec.Any())
                        return;

                    // Pessoa and its EnderecoPrincipal are dereferenced without checks; a null
                    // there throws and is reported by the catch below.
                    var dadosConsumidorRelatorioCarne = DadosConsumidorRelatorioCarne.Criar()
                        .ComNome(movimentacao.Pessoa.Nome)
                        .ComCpfCnpjFormatado(movimentacao.Pessoa.CpfCnpjFormatado)
                        .ComEnderecoToText(movimentacao.Pessoa.EnderecoPrincipal.ToText);

                    // Each qualifying receivable becomes one installment carrying its order, due
                    // date, value and reference.
                    var dadosParcelaRelatorioCarnes = rec.Select(x => DadosParcelaRelatorioCarne.Criar()
                        .ComOrdem(x.Ordem)
                        .ComVencimento(x.DataVencimento)
                        .ComValor(x.Valor)
                        .ComReferencia(x.Referencia)).ToListEmptyWhenNull();

                    var dadosRelatorioCarne = RelatoriosEmissor.RetornarDadosRelatorioCarne(movimentacao.Numero, movimentacao.DataHoraEmissao, dadosConsumidorRelatorioCarne, dadosParcelaRelatorioCarnes);
                    ImprimirCarneVendaPrazo(dadosRelatorioCarne);
                }
            }
            catch (Exception ex)
            {
                // Every failure in either branch is shown to the user and not rethrown.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Prints up to two copies, establishment then customer, each gated by its own
        /// configuration flag. TamanhoBobina Mm57 selects the 56/57/58 mm layouts; any other value
        /// selects the 79/80 mm layouts.
        /// </summary>
        private void ImprimirCarneVendaPrazo(Infraestrutura.Reports.Models.DadosRelatorioCarne40Colunas dadosRelatorio)
        {
            // Null report data prints nothing.
            if (dadosRelatorio == null)
                return;

            if (DadosSistema.TamanhoBobina == TamanhoBobina.Mm57)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var via1 = new ParcelamentoViaEstabelecimento56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    // Each copy is a separate print call, so one flag can print one copy without
                    // the other.
                    _impressoraNaoFiscalService.Imprimir(via1);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var via2 = new ParcelamentoViaCliente56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(via2);
                }
            }
            else
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var via1 = new ParcelamentoViaEstabelecimento79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(via1);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var via2 = new ParcelamentoViaCliente79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros
                        {
                            Objeto = dadosRelatorio
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(via2);
                }
            }
        }

        /// <summary>
        /// The exchange ticket is offered only for situation code 2.
        /// </summary>
        private bool PodeImprimirTicketTroca()
        {
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        private void ImprimirTicketTroca()
        {
            try
            {
                var docEletFiscal = Lista.ItemSelecionado.Movimentacao;
                // The cast to IRelatorio gives the conditional operator a common type, since the
                // two report classes differ; the layout choice follows the same roll-width rule as
                // the booklet.
                var rel = DadosSistema.TamanhoBobina == TamanhoBobina.Mm57 ? (IRelatorio)new RelatorioTicketTroca56Mm57Mm58Mm(docEletFiscal, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, 
                    DadosSistema.RollPaper) : new RelatorioTicketTroca79Mm80Mm(docEletFiscal, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                _impressoraNaoFiscalService.Imprimir(rel);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Being async void, the method must catch everything itself; the XML fetch runs
        /// synchronously before the await, and the finally clears the panel whether sending
        /// succeeds or fails.
        /// </summary>
        private async void EnviarEmail()
        {
            try
            {
                var notaFiscalEmitida = Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(Lista.ItemSelecionado.Movimentacao));
                await _emissorService.EnviarEmailNotaFiscalConsumidorEletronica(notaFiscalEmitida);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                Limpar();
            }
        }

        private bool PodeEnviarEmail()
        {
            // E-mail is offered only for situation code 2.
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        /// <summary>
        /// Enter does nothing without a selection or for codes 4, 12 and 14. Code 2 is refused if
        /// any item has a fueling reference. Any other code is checked against the emitter for a
        /// waiting movement with that fueling; for instance code 6 with a fueling item and a
        /// failing check shows the message and starts no new transmission.
        /// </summary>
        public override void EnterMethod()
        {
            var documentoFiscal = Lista.ItemSelecionado;
            if (HelperObject.IsNull(documentoFiscal))
                return;

            var situacaoMovimentacao = documentoFiscal.Movimentacao.Situacao.Codigo;

            switch (situacaoMovimentacao)
            {
                case 4: //Cancelada
                case 12:
                case 14:
                    //Não faz nada
                    return;

                case 2: //Autorizada
                    if (documentoFiscal.Movimentacao?.Itens?.Any(x => !string.IsNullOrEmpty(x.AbastecimentoReferencia)) ?? false)
                    {
                        DialogoFactory.MostrarDialogoConfirma("A NFC-e possui abastecimento vinculado e não pode ser importada!");
                        return;
                    }

                    ProcessarNovaTransmissao();
                    break;

                default:
                    // Only the first item with a fueling reference is checked.
                    var item = documentoFiscal.Movimentacao?.Itens?.FirstOrDefault(x => !string.IsNullOrEmpty(x.AbastecimentoReferencia));
                    var existeMovimentacao = false;
                    try
                    {
                        if (HelperObject.IsNotNull(item))
                        {
                            existeMovimentacao = _emissorService.VerificarExistenciaMovimentacaoAguardandoComAbastecimento(item.AbastecimentoReferencia);
                        }
                    }
                    catch (Exception)
                    {
                        // A failed check is treated as an existing movement, so the document stays
                        // blocked rather than being re-emitted.
                        existeMovimentacao = true;
                    }

                    if (existeMovimentacao)
                    {
                        DialogoFactory.MostrarDialogoConfirma("A NFC-e possui abastecimento vinculado e não pode ser importada, a mesma deve ser transmitida através da opção 'Ctrl+T - Transmitir'");
                        return;
                    }

                    ProcessarNovaTransmissao();
                    break;
            }
        }

        private void ProcessarNovaTransmissao()
        {
            // Declining leaves the movement untouched and stays on this panel.
            if (DialogoFactory.MostrarDialogoSimNao($"Uma nova transmissão da NFC-e irá gerar nova numeração. Continuar?") == MessageBoxResult.Yes)
            {
                // Every item of the selected movement is changed in place to the system's sale
                // department before emission.
                var itens = Otus.Infraestrutura.Models.DadosSistema.ObterDepartamentoVenda();
                foreach (var item in Lista.ItemSelecionado.Movimentacao.Itens)
                {
                    item.DepartamentoReferencia = itens.DepartamentoVendaReferencia;
                }

                // Emission is delegated to PainelDocumentoFiscal, then the selector navigates
                // back.
                Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(Lista.ItemSelecionado.Movimentacao);
                Seletor.Voltar();
            }
        }

        /// <summary>
        /// A new list is built on each read; only the Enter shortcut is described here, the command
        /// shortcuts appear in MenuRibbon.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos { get { return new List<string> { "[ Enter ] Abrir a nota fiscal de consumidor eletrônica (NFC-e)" }; } }

        public CustomDelegateCommand DelCommand { get; set; }
        public CustomDelegateCommand CtrlPCommand { get; set; }
        public CustomDelegateCommand CtrlTCommand { get; set; }
        public CustomDelegateCommand CtrlECommand { get; set; }
        public CustomDelegateCommand CtrlICommand { get; set; }

        /// <summary>
        /// A new F9 gesture object is created on each read; ToolTip repeats the title.
        /// </summary>
        public KeyGestureCustom Key { get { return new KeyGestureCustom(System.Windows.Input.Key.F9); } }
        public string ToolTip => Titulo;

        /// <summary>
        /// After the base handles the selection change, focus is restored to the panel.
        /// </summary>
        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, DocumentoFiscalEletronicoLocal item)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, item);
            RecuperarFoco();
        }

        public override void Load()
        {
            base.Load();
            // When the system flag is set, the configured number of latest records is searched
            // right after the base load.
            if (DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
                Informacao.PesquisarUltimosRegistros(DadosSistema.QuantidadeRegistrosCarregarBuscaMovimentacoes);
        }

        /// <summary>
        /// Built anew on each read, in the order Delete, Ctrl+T, Ctrl+P, Ctrl+E, Ctrl+I; it reads
        /// each command's KeyGesture, so the commands must already be set.
        /// </summary>
        public IEnumerable<Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho> MenuRibbon
        {
            get
            {
                return new List<Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho>
                {
                    new Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho(DelCommand.KeyGesture.Descricao, "Cancelar", DelCommand, "Cancelar a nota fiscal de consumidor eletrônica (NFC-e)"),
                    new Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho(CtrlTCommand.KeyGesture.Descricao, "Transmitir", CtrlTCommand, "Transmitir a nota fiscal de consumidor eletrônica (NFC-e)"),
                    new Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand, "Imprimir a nota fiscal de consumidor eletrônica (NFC-e)"),
                    new Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho(CtrlECommand.KeyGesture.Descricao, "Enviar e-mail", CtrlECommand, "Enviar e-mail da nota fiscal de consumidor eletrônica (NFC-e)"),
                    new Modulo.PontoDeVendas.Interfaces.ItemMenuAtalho(CtrlICommand.KeyGesture.Descricao, "Imprimir ticket de troca", CtrlICommand, "Imprimir ticket de troca com dados da nota fiscal de consumidor eletrônica original")
                };
            }
        }
    }
}
