using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Core.Projections.CadastrosProjection.Clientes;
using MelriRa.Application.Core.Projections.CadastrosProjection.Colaboradores;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Clientes;
using MelriRa.Application.Main.Dto.Cadastros.Colaboradores;
using MelriRa.Application.Main.Dto.Finalizacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Retaguarda;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Clientes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Colaboradores;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Distributed.Wcf.Main.Services.Interfaces.Retaguarda;
using MelriRa.Infrastructure.Crosscutting.Controle;
using MelriRa.Infrastructure.Crosscutting.FilterEntity;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Cache;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Log;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extesions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Helpers;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Timers;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;
using Prism.Commands;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Search panel typed on the sale-record list item and its search information; it also supplies
    /// a ribbon menu, a title and a shortcut list.
    /// </summary>
    public class PainelBuscaRegistroVenda : PainelBuscaBase<PainelBuscaRegistroVenda, DocumentoFiscalEletronicoLocal, InformacaoBuscaRegistroVenda>, IPainelBusca, IItemMenuRibbon, ITitulo, IAtalhos
    {
        /// <summary>
        /// Printer service that receives every booklet and exchange-ticket report built here; only
        /// the injecting constructor sets it.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// Service used to cancel and reprint a record, always addressed by its movement number.
        /// </summary>
        public IRegistroVendaService RegistroVendaService { get; protected set; }

        public PainelBuscaRegistroVenda()
        {
        }

        public PainelBuscaRegistroVenda(IRegistroVendaService emissorService, Seletor<IPainel> seletor, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(seletor)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            RegistroVendaService = emissorService;

            // Each command pairs a key gesture with an action and its can-execute check;
            // MenuRibbon later reuses the gesture descriptions as labels.
            DelCommand = new CustomDelegateCommand(new KeyGestureCustom(System.Windows.Input.Key.Delete), Cancelar, PodeCancelar);
            CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.P), Imprimir, PodeImprimir);
            CtrlICommand = new CustomDelegateCommand(new KeyGestureControl(System.Windows.Input.Key.I), ImprimirTicketTroca, PodeImprimirTicketTroca);

            // The list columns come from the CabecalhoDocumentoFiscalEletronico header definition.
            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoFiscalEletronico>.Criar());
        }

        /// <summary>
        /// The base class handles the new selection first, then RecuperarFoco runs, so every change
        /// of selected record ends by taking focus back.
        /// </summary>
        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, DocumentoFiscalEletronicoLocal item)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, item);
            RecuperarFoco();
        }

        public override string Titulo
        {
            get
            {
                return "Abrir Registro de venda";
            }
        }

        /// <summary>
        /// Enter has no action here; records are acted on only through the three commands.
        /// </summary>
        public override void EnterMethod()
        {
        }

        #region CancelarDocumentoCommand

        public CustomDelegateCommand DelCommand { get; set; }

        /// <summary>
        /// Cancelling is offered only when a record is selected and its movement's situation code
        /// is 2; the exchange ticket uses the same condition.
        /// </summary>
        private bool PodeCancelar()
        {
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        /// <summary>
        /// The confirmation shows the movement number, and cancellation runs only on Yes, but
        /// Limpar is called whichever answer is given.
        /// </summary>
        private void Cancelar()
        {
            if(DialogoFactory.MostrarDialogoSimNao(string.Format("Cancelar Registro de venda número {0}?", Lista.ItemSelecionado.Movimentacao.Numero)) == MessageBoxResult.Yes)
                RegistroVendaService.Cancelar(Lista.ItemSelecionado.Movimentacao.Numero);

            Limpar();
        }

        #endregion

        #region Imprimir


        public CustomDelegateCommand CtrlPCommand { get; set; }

        private bool PodeImprimir()
        {
            return Lista.PossuiItemSelecionado;
        }

        /// <summary>
        /// The record is always reprinted first; the booklet step after it can end early without
        /// affecting that reprint.
        /// </summary>
        private void Imprimir()
        {
            RegistroVendaService.Imprimir(Lista.ItemSelecionado.Movimentacao.Numero);

            // Only receipts (RecebimentoDto) that are not paid up front and whose payment species
            // has code 3 count. A receipt without a species is dropped by the null-conditional
            // comparison. Example: one up-front receipt plus three non-up-front species-3 receipts
            // gives three installments.
            var recebimentos = Lista.ItemSelecionado.Movimentacao.PagamentosRecebimentos
                .OfType<RecebimentoDto>().Where(a => !a.AVista && a.EspeciePagamento?.Codigo == 3).ToListEmptyWhenNull();
            // With no qualifying receipts no booklet is printed.
            if (recebimentos == null || !recebimentos.Any()) return;

            // The booklet's customer block comes from the movement's person: name, formatted
            // CPF/CNPJ and main address text.
            var consumidor = DadosConsumidorRelatorioCarne.Criar().ComNome(Lista.ItemSelecionado.Movimentacao.Pessoa.Nome)
                .ComCpfCnpjFormatado(Lista.ItemSelecionado.Movimentacao.Pessoa.CpfCnpjFormatado)
                .ComEnderecoToText(Lista.ItemSelecionado.Movimentacao.Pessoa.EnderecoPrincipal.ToText);
                            
            // Each qualifying receipt becomes one installment carrying its order, due date, amount
            // and reference, in the receipts' existing sequence.
            var parcelas = recebimentos.Select(x => DadosParcelaRelatorioCarne.Criar().ComOrdem(x.Ordem).ComVencimento(x.DataVencimento).ComValor(x.Valor).ComReferencia(x.Referencia)).ToListEmptyWhenNull();

            // The movement number and emission date head the report; a null result is treated by
            // ImprimirCarneVendaPrazo as nothing to print.
            var dadosRelatorio = RelatoriosEmissor.RetornarDadosRelatorioCarne(Lista.ItemSelecionado.Movimentacao.Numero, Lista.ItemSelecionado.Movimentacao.DataHoraEmissao, consumidor, parcelas);
            ImprimirCarneVendaPrazo(dadosRelatorio);
        }

        /// <summary>
        /// Prints up to two copies. The establishment copy prints when
        /// ImprimirViaEstabelecimentoCarneVendaPrazo is on, then the customer copy prints when
        /// ImprimirCarneVendaPrazo is on. Each flag is checked on its own, so both copies, one or
        /// none may print.
        /// </summary>
        private void ImprimirCarneVendaPrazo(DadosRelatorioCarne40Colunas dadosRelatorio)
        {
            if (dadosRelatorio == null)
                return;

            // A 58 mm roll uses the 56/57/58 mm layouts and every other roll size uses the 79/80
            // mm layouts. Each layout gets the roll-paper setting, the printer's left margin and
            // the report data as the Parametros object.
            if (DadosSistema.TamanhoBobina == MelriRa.Infrastructure.Crosscutting.Enum.TamanhoBobina.Mm58)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var parcelamentoEsta = new ParcelamentoViaEstabelecimento56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal) { Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(parcelamentoEsta);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var parcelamentoCli = new ParcelamentoViaCliente56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal) { Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(parcelamentoCli);
                }
            }
            else
            {
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var parcelamentoEsta = new ParcelamentoViaEstabelecimento79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal) { Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(parcelamentoEsta);
                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var parcelamentoCli = new ParcelamentoViaCliente79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal) { Parametros = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros { Objeto = dadosRelatorio } };
                    _impressoraNaoFiscalService.Imprimir(parcelamentoCli);
                }
            }
        }

        #endregion

        #region Imprimir Ticket de troca

        public CustomDelegateCommand CtrlICommand { get; set; }

        private bool PodeImprimirTicketTroca()
        {
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        /// <summary>
        /// Builds the exchange ticket directly from the selected movement. Any exception is shown
        /// through HelperException instead of propagating, and Limpar runs in the finally block
        /// whether printing succeeded or failed.
        /// </summary>
        private void ImprimirTicketTroca()
        {
            try
            {
                var movimentacao = Lista.ItemSelecionado.Movimentacao;
                // Same width rule as the booklet, with any roll other than 58 mm getting the 79/80
                // mm ticket; these constructors take the margin before the roll-paper setting.
                IRelatorio relatorioTicketTroca = DadosSistema.TamanhoBobina != MelriRa.Infrastructure.Crosscutting.Enum.TamanhoBobina.Mm58 ?
                    (IRelatorio)new RelatorioTicketTroca79Mm80Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) :
                    new RelatorioTicketTroca56Mm57Mm58Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorioTicketTroca);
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

        #endregion

        /// <summary>
        /// After base loading, the latest records are fetched only when the system is set to
        /// preload them, using the configured record count.
        /// </summary>
        public override void Load()
        {
            base.Load();
            if(DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
                Informacao.PesquisarUltimosRegistros(DadosSistema.QuantidadeRegistrosCarregarBuscaMovimentacoes);
        }

        /// <summary>
        /// F9 is the gesture exposed through IItemMenuRibbon; each read returns a new instance.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F9);

        public string ToolTip => Titulo;

        /// <summary>
        /// A new list is built on every read, and each entry is labelled with its command's gesture
        /// description. This reads DelCommand, CtrlPCommand and CtrlICommand, which only the
        /// injecting constructor creates.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon
        {
            get
            {
                return new List<ItemMenuAtalho>
                {
                    new ItemMenuAtalho(DelCommand.KeyGesture.Descricao, "Cancelar", DelCommand, "Cancelar o Registro de venda"),
                    new ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand, "Imprimir o Registro de venda"),
                    new ItemMenuAtalho(CtrlICommand.KeyGesture.Descricao, "Imprimir ticket de troca", CtrlICommand, "Imprimir ticket de troca com dados do registro de venda original")
                };
            }
        }

        /// <summary>
        /// No extra shortcut lines; the returned list is always empty.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>();
    }
}
