#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Report;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Properties;
using Otus.Modulo.PontoDeVendas.Reports;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaCupomFiscalEletronico
        : PainelBuscaBase<PainelBuscaCupomFiscalEletronico, DocumentoFiscalEletronicoLocal,
            InformacaoBuscaCupomFiscalEletronico>, IPainelBusca
    {
        #region Campos

        private readonly ICFeService _emissorService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Left-hand panel selector, used only to reach PainelEsquerdoPosto when deciding whether
        /// cancellation is allowed.
        /// </summary>
        protected readonly Seletor<IPainel> _seletorEsquerdo;

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves the services and commands unset; MenuRibbon reads the key gestures of all three
        /// commands and so depends on the five-argument constructor.
        /// </summary>
        public PainelBuscaCupomFiscalEletronico()
        {
        }

        public PainelBuscaCupomFiscalEletronico(IWService service,
            IImpressoraNaoFiscalService impressoraNaoFiscalService, ICFeService emissorService,
            Seletor<IPainel> seletor, Seletor<IPainel> seletorEsquerdo)
            : base(seletor)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _emissorService = emissorService;
            _seletorEsquerdo = seletorEsquerdo;
            Service = service;
            // Each command pairs a key gesture with an action and a guard that decides whether the
            // action can run; MenuRibbon lists these same three objects.
            DelCommand = new CustomDelegateCommand(new KeyGestureCustom(System.Windows.Input.Key.Delete),
                CancelarCupomFiscalEletronico,
                PodeCancelarNotaFiscalConsumidorEletronica);

            CtrlPCommand = new CustomDelegateCommand(
                new KeyGestureControl(System.Windows.Input.Key.P),
                ImprimirCupomFiscalEletronico,
                PodeImprimirNotaFiscalConsumidorEletronica);

            CtrlICommand = new CustomDelegateCommand(
                new KeyGestureControl(System.Windows.Input.Key.I),
                ImprimirTicketTroca,
                PodeImprimirTicketTroca);

            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoFiscalEletronico>.Criar());
        }

        #endregion

        #region Overrides

        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, DocumentoFiscalEletronicoLocal item)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, item);
            RecuperarFoco();
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// At a fuel station, cancellation is blocked when the emitter type is not VendaNFCe and
        /// the left panel's PainelEsquerdoPosto returns false from
        /// VerificarSemComunicacaoPostoService; in every other case it depends only on the
        /// selection check below.
        /// </summary>
        private bool PodeCancelarNotaFiscalConsumidorEletronica()
        {
            if (DadosSistema.IsPostoCombustivel && _emissorService.Tipo != TipoMovimentacao.VendaNFCe &&
                !_seletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarSemComunicacaoPostoService())
                return false;

            // Enabled when an item is selected and its situation code is not 4, the same code that
            // ImprimirCupomFiscalEletronico treats as a cancellation document.
            return Lista.PossuiItemSelecionado && !(Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 4);
        }

        private void CancelarCupomFiscalEletronico()
        {
            // The dialog shows the movement number, and only a Yes answer sends the movement's
            // access key to the emitter for cancellation.
            if (
                DialogoFactory.MostrarDialogoSimNao(
                    $"Cancelar Cupom Fiscal Eletrônico número {Lista.ItemSelecionado.Movimentacao.Numero}?") ==
                MessageBoxResult.Yes)
            {
                _emissorService.CancelarCupomFiscalEletronico(Lista.ItemSelecionado.Movimentacao.ChaveAcesso);
            }
            // Limpar runs after either answer, so the panel is cleared even when the user
            // declines.
            Limpar();
        }

        private bool PodeImprimirNotaFiscalConsumidorEletronica()
        {
            return Lista.PossuiItemSelecionado;
        }

        private void ImprimirCupomFiscalEletronico()
        {
            try
            {
                CFeBaseDto cupom;
                // When non-empty, XmlTextoCanceladoSat is reused by both branches below; only a
                // null or empty value triggers ObterXmlSat.
                var naoInteraliza = Lista.ItemSelecionado.Movimentacao.XmlTextoCanceladoSat;

                // Situation code 4 selects the cancellation projection (CFeCancDto); any other
                // code selects the sale projection (CFeDto).
                if (Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 4)
                {
                    cupom = !string.IsNullOrEmpty(naoInteraliza)
                        ? CFeCancProjections.ProjectedAsCFeCancDto(naoInteraliza)
                        : CFeCancProjections.ProjectedAsCFeCancDto(ObterXmlSat());
                }
                else
                {
                    cupom = !string.IsNullOrEmpty(naoInteraliza)
                        ? CFeProjections.ProjectedAsCFeDto(naoInteraliza)
                        : CFeProjections.ProjectedAsCFeDto(ObterXmlSat());
                }
                _emissorService.ImprimirCupomFiscalEletronico(cupom);

                // Receipts with AVista false and payment species code 3 count as term
                // installments; a null EspeciePagamento fails the null-conditional comparison and
                // is skipped.
                var parcelasAPrazo =
                    Lista.ItemSelecionado.Movimentacao.PagamentosRecebimentos.OfType<RecebimentoDto>()
                        .Where(a => !a.AVista && a.EspeciePagamento?.Codigo == 3)
                        .ToListEmptyWhenNull();

                // With no such installments the method ends after the coupon print, and no booklet
                // is printed.
                if (parcelasAPrazo == null || !parcelasAPrazo.Any())
                    return;

                // The name, formatted document number and main address of the movement's person go
                // into the booklet's customer data.
                var dadosCliente = DadosConsumidorRelatorioCarne.Criar()
                    .ComNome(Lista.ItemSelecionado.Movimentacao.Pessoa.Nome)
                    .ComCpfCnpjFormatado(Lista.ItemSelecionado.Movimentacao.Pessoa.CpfCnpjFormatado)
                    .ComEnderecoToText(Lista.ItemSelecionado.Movimentacao.Pessoa.EnderecoPrincipal.ToText);

                // One parcel entry per matching receipt, carrying its order, due date, amount and
                // reference, in the order of the receipts.
                var dadosParcelas = parcelasAPrazo
                    .Select(x => DadosParcelaRelatorioCarne.Criar()
                        .ComOrdem(x.Ordem)
                        .ComVencimento(x.DataVencimento)
                        .ComValor(x.Valor)
                        .ComReferencia(x.Referencia))
                    .ToListEmptyWhenNull();
                
                // The booklet data combines the movement number and issue time with the customer
                // and parcel data. An exception anywhere in this method, including from the coupon
                // print, is shown by HelperException.
                ImprimirCarneVendaPrazo(RelatoriosEmissor.RetornarDadosRelatorioCarne(Lista.ItemSelecionado.Movimentacao.Numero,
                    Lista.ItemSelecionado.Movimentacao.DataHoraEmissao, dadosCliente,dadosParcelas));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Prints up to two booklet copies, each switched on by its own output setting, with the
        /// establishment copy first; with both settings off nothing is printed, and null data
        /// returns at once.
        /// </summary>
        private void ImprimirCarneVendaPrazo(DadosRelatorioCarne40Colunas dadosRelatorio)
        {
            if (dadosRelatorio == null)
            {
                return;
            }

            // Only Bobina_56_57_58 uses the narrow layouts; any other TamanhoBobina value falls to
            // the 79/80 mm branch. Each report receives RollPaper, the left margin, and the
            // booklet data as Parametros.Objeto.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.Bobina_56_57_58)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var viaEstabelecimento = new ParcelamentoViaEstabelecimento56Mm57Mm58Mm(DadosSistema.RollPaper,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    { Parametros = new Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(viaEstabelecimento);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var viaCliente = new ParcelamentoViaCliente56Mm57Mm58Mm(DadosSistema.RollPaper,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    { Parametros = new Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(viaCliente);
                }
            }
            else
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var viaEstabelecimento = new ParcelamentoViaEstabelecimento79Mm80Mm(DadosSistema.RollPaper,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    { Parametros = new Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(viaEstabelecimento);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var viaCliente = new ParcelamentoViaCliente79Mm80Mm(DadosSistema.RollPaper,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    { Parametros = new Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(viaCliente);
                }
            }
        }

        /// <summary>
        /// An item must be selected and its situation code must be 2, the same rule used by the
        /// ticket guard in PainelBuscaCupomFiscal.
        /// </summary>
        private bool PodeImprimirTicketTroca()
        {
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        private void ImprimirTicketTroca()
        {
            try
            {
                var movimentacao = Lista.ItemSelecionado.Movimentacao;

                IRelatorio relatorio;
                // The test is written as != here, the reverse of ImprimirCarneVendaPrazo, but it
                // chooses the same way: 56/57/58 mm gets the narrow ticket and any other width
                // gets the 79/80 mm one.
                if (DadosSistema.TamanhoBobina != TamanhoBobina.Bobina_56_57_58)
                {
                    relatorio = new RelatorioTicketTroca79Mm80Mm(movimentacao,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                        DadosSistema.RollPaper);
                }
                else
                {
                    relatorio = new RelatorioTicketTroca56Mm57Mm58Mm(movimentacao,
                        DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                        DadosSistema.RollPaper);
                }

                // The ticket goes to the non-fiscal printer as a report object built from the
                // movement, not as text lines sent to the ECF.
                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Clears the panel after the attempt, whether it succeeded or failed.
                Limpar();
            }
        }

        /// <summary>
        /// Asks IMovimentacaoSaidaModuleService, through IWService's channel, for the SAT XML text
        /// of the selected movement by its Id, so an item must be selected.
        /// </summary>
        private string ObterXmlSat()
        {
            return
                Service.Canal<IMovimentacaoSaidaModuleService, string>(
                    service => service.ObterXmlTextoSatImpressao(Lista.ItemSelecionado.Movimentacao.Id));
        }

        #endregion

        #region InterfaceImplements

        public IWService Service { get; protected set; }

        public override string Titulo => "Abrir CFe";
        public override void EnterMethod()
        {
        }

        public CustomDelegateCommand DelCommand { get; set; }
        public CustomDelegateCommand CtrlPCommand { get; set; }
        public CustomDelegateCommand CtrlICommand { get; set; }

        #endregion

        #region Implements IItemMenuRibbon

        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F9);
        public string ToolTip => Titulo;

        /// <summary>
        /// Built on each access, with entries for Delete, Ctrl+P and Ctrl+I, each labelled with its
        /// command's key gesture description.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho(DelCommand.KeyGesture.Descricao, "Cancelar", DelCommand,
                "Cancelar o cupom fiscal eletrônico (CFe)"),
            new ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand,
                "Imprimir o cupom fiscal eletrônico (CFe)"),
            new ItemMenuAtalho(CtrlICommand.KeyGesture.Descricao, "Imprimir ticket de troca", CtrlICommand,
                "Imprimir ticket de troca com dados do cupom fiscal eletrônico original")
        };

        #endregion

        #region Implements IAtalhos

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
        };

        #endregion

        #region Load

        public override void Load()
        {
            base.Load();
            // When enabled in the system data, the list is pre-filled at load with the configured
            // number of latest movements.
            if (DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
                Informacao.PesquisarUltimosRegistros(DadosSistema.QuantidadeRegistrosCarregarBuscaMovimentacoes);
        }

        #endregion
    }
}
