/*
 * Builds a DevExpress shift-checking report that gathers its inputs through a parameter list and
 * fills itself from a remote service. The constructor registers four parameters in Parametros: a
 * shift selection and three yes/no switches. ObterRelatorio then requires a chosen shift, fetches
 * one ConferenciaTurnoDto for it, and sets a one-element list as the DataSource of both this
 * report and a new summary subreport. It then shows or hides the optional detail bands from the
 * switch values. While printing, Convenio_BeforePrint reads that same list back to hide the
 * Convenio band when it has nothing to show, so printing assumes ObterRelatorio has already run.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Turno
{
    public partial class ConferenciaTurno : XtraReport, IRelatorioParametros
    {
        #region Componentes

        /// <summary>
        /// Designer-managed members that InitializeComponent creates and lays out; the constructor
        /// calls it before touching any of them, and ObterRelatorio only works with ResumoDeCaixa
        /// and the bands whose visibility it switches.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel13;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private FormattingRule Recebimento;
        private FormattingRule Suprimento;
        private FormattingRule Sangria;
        private FormattingRule Pagamento;
        private FormattingRule Contingencia;
        private FormattingRule EspecieRecebimento;
        private FormattingRule PrazoEcf;
        private FormattingRule RecebimentoPdv;
        private DetailReportBand Especies;
        private DetailBand Detail5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel21;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private GroupFooterBand GroupFooter5;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel30;
        private BindingSource bindingSource1;
        private DetailReportBand ParcelamentosReceber;
        private DetailBand Detail6;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel31;
        private GroupFooterBand GroupFooter6;
        private XRLabel xrLabel36;
        private DetailReportBand ParcelamentosPagar;
        private DetailBand Detail7;
        private XRLabel xrLabel39;
        private XRLabel xrLabel44;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel38;
        private GroupFooterBand GroupFooter7;
        private XRLabel xrLabel45;
        private FormattingRule ParcelamentoReceber;
        private FormattingRule ParcelamentoPagar;
        private DetailReportBand Movimentacoes;
        private DetailBand Detail8;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel46;
        /// <summary>
        /// Embedded subreport whose ReportSource is replaced on every ObterRelatorio call with a
        /// fresh ConferenciaTurnoResumoCaixa bound to this report's data.
        /// </summary>
        private XRSubreport ResumoDeCaixa;
        private XRCrossBandBox xrCrossBandBox1;
        /// <summary>
        /// Band hidden at print time by Convenio_BeforePrint whenever no returned DTO carries any
        /// convenio discount entry.
        /// </summary>
        private DetailReportBand Convenio;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel16;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private DetailReportBand RecebimentosVendasAVista;
        private DetailBand Detail2;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel24;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel27;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private DetailReportBand Recebimentos;
        private DetailBand Detail3;
        private XRLabel xrLabel35;
        private XRLabel xrLabel37;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel34;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel40;
        private DetailReportBand Pagamentos;
        private DetailBand Detail4;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private GroupHeaderBand GroupHeader8;
        private XRLabel xrLabel41;
        private GroupFooterBand GroupFooter4;
        private XRLabel xrLabel49;
        private SubBand SubBand1;
        private XRLabel xrLabel52;
        private XRLabel xrLabel53;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private DetailReportBand MovimentacoesAPrazo;
        private DetailBand Detail9;
        private GroupHeaderBand GroupHeader9;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRLabel xrLabel60;
        private XRLabel xrLabel72;
        private XRLabel xrLabel71;
        private XRLabel xrLabel70;
        private XRLabel xrLabel69;
        private XRLabel xrLabel68;
        private XRLabel xrLabel67;
        private XRLabel xrLabel66;
        private XRLabel xrLabel65;
        private XRLabel xrLabel64;
        private XRLabel xrLabel63;
        private DetailReportBand ChequesRecebidos;
        private DetailBand Detail10;
        private XRLabel xrLabel85;
        private XRLabel xrLabel84;
        private XRLabel xrLabel83;
        private XRLabel xrLabel82;
        private XRLabel xrLabel81;
        private XRLabel xrLabel80;
        private GroupHeaderBand GroupHeader10;
        private XRLabel xrLabel79;
        private XRLabel xrLabel78;
        private XRLabel xrLabel77;
        private XRLabel xrLabel76;
        private XRLabel xrLabel75;
        private XRLabel xrLabel74;
        private XRLabel xrLabel73;
        private CalculatedField DataPreDatado;
        /// <summary>
        /// Visible only when the "Mostrar itens" parameter is true; ItensComprados follows the same
        /// switch, so both appear or disappear together.
        /// </summary>
        private DetailReportBand ItensVendidos;
        private DetailBand Detail11;
        private XRLabel xrLabel96;
        private XRLabel xrLabel95;
        private XRLabel xrLabel94;
        private XRLabel xrLabel87;
        private XRLabel xrLabel93;
        private GroupHeaderBand GroupHeader11;
        private XRLabel xrLabel92;
        private XRLabel xrLabel91;
        private XRLabel xrLabel88;
        private XRLabel xrLabel89;
        private XRLabel xrLabel90;
        private XRLabel xrLabel86;
        private GroupFooterBand GroupFooter8;
        private XRLabel xrLabel97;
        private DetailReportBand ItensComprados;
        private DetailBand Detail12;
        private XRLabel xrLabel104;
        private XRLabel xrLabel105;
        private XRLabel xrLabel106;
        private XRLabel xrLabel107;
        private XRLabel xrLabel108;
        private GroupHeaderBand GroupHeader12;
        private XRLabel xrLabel98;
        private XRLabel xrLabel99;
        private XRLabel xrLabel100;
        private XRLabel xrLabel101;
        private XRLabel xrLabel102;
        private XRLabel xrLabel103;
        private GroupFooterBand GroupFooter9;
        private XRLabel xrLabel109;
        private DetailReportBand PagamentosOutrasContas;
        private DetailBand Detail13;
        private XRLabel xrLabel111;
        private XRLabel xrLabel112;
        private GroupHeaderBand GroupHeader13;
        private XRLabel xrLabel110;
        private GroupFooterBand GroupFooter10;
        private XRLabel xrLabel113;
        private DetailReportBand Abastecimentos;
        private DetailBand Detail14;
        private GroupHeaderBand GroupHeader14;
        private XRLabel xrLabel114;
        private XRLabel xrLabel115;
        private XRLabel xrLabel116;
        private XRLabel xrLabel117;
        private XRLabel xrLabel119;
        private XRLabel xrLabel120;
        private XRLabel xrLabel121;
        private XRLabel xrLabel122;
        private XRLabel xrLabel123;
        private XRLabel xrLabel124;
        private XRLabel xrLabel118;
        private GroupFooterBand GroupFooter11;
        private XRLabel xrLabel126;
        private XRLabel xrLabel125;
        private DetailReportBand Encerrantes;
        private DetailBand Detail15;
        private GroupHeaderBand GroupHeader15;
        private XRLabel xrLabel131;
        private XRLabel xrLabel127;
        private XRLabel xrLabel134;
        private XRLabel xrLabel133;
        private XRLabel xrLabel132;
        private XRLabel xrLabel135;
        private XRLabel xrLabel128;
        private XRLabel xrLabel129;
        private XRLabel xrLabel130;
        private CalculatedField afericaoToText;
        private XRLabel xrLabel139;
        private XRLabel xrLabel138;
        private XRLabel xrLabel136;
        private XRLabel xrLabel137;
        private XRLabel xrLabel141;
        private XRLabel xrLabel140;
        private XRLabel xrLabel142;
        private XRLabel xrLabel143;
        private XRLabel xrLabel144;
        private DetailReportBand EstoquesFechamento;
        private DetailBand Detail16;
        private XRLabel xrLabel146;
        private XRLabel xrLabel147;
        private GroupHeaderBand GroupHeader16;
        private XRLabel xrLabel145;
        private XRLabel xrLabel149;
        private XRLabel xrLabel152;
        private DetailReportBand RedesCartao;
        private DetailBand Detail17;
        private XRLabel xrLabel153;
        private XRLabel xrLabel150;
        private GroupHeaderBand GroupHeader17;
        private XRLabel xrLabel148;
        private XRLabel xrLabel151;
        private XRLabel xrLabel155;
        private GroupFooterBand GroupFooter12;
        private XRLabel xrLabel154;
        /// <summary>
        /// Shown together with ParcelasGeradasDeRecebimentosParciais, both driven by the single
        /// "detalhamento das parcelas recebidas" switch.
        /// </summary>
        private DetailReportBand ParcelasRecebidas;
        private DetailBand Detail18;
        private GroupHeaderBand GroupHeader18;
        private XRLabel xrLabel157;
        private XRLabel xrLabel156;
        private XRLabel xrLabel163;
        private XRLabel xrLabel162;
        private XRLabel xrLabel161;
        private XRLabel xrLabel160;
        private XRLabel xrLabel159;
        private XRLabel xrLabel158;
        private XRLabel xrLabel170;
        private XRLabel xrLabel169;
        private XRLabel xrLabel168;
        private XRLabel xrLabel167;
        private XRLabel xrLabel166;
        private XRLabel xrLabel165;
        private XRLabel xrLabel164;
        private GroupFooterBand GroupFooter13;
        private XRLabel xrLabel172;
        private XRLabel xrLabel171;
        private DetailReportBand ParcelasGeradasDeRecebimentosParciais;
        private DetailBand Detail19;
        private XRLabel xrLabel180;
        private XRLabel xrLabel181;
        private XRLabel xrLabel182;
        private XRLabel xrLabel183;
        private XRLabel xrLabel184;
        private XRLabel xrLabel185;
        private GroupHeaderBand GroupHeader19;
        private XRLabel xrLabel173;
        private XRLabel xrLabel174;
        private XRLabel xrLabel175;
        private XRLabel xrLabel176;
        private XRLabel xrLabel177;
        private XRLabel xrLabel178;
        private XRLabel xrLabel179;
        private GroupFooterBand GroupFooter14;
        private XRLabel xrLabel186;
        /// <summary>
        /// Its visibility comes only from the switch for instalment detail on credit sales,
        /// independent of the other two switches.
        /// </summary>
        private DetailReportBand MovimentacoesPrazoParcelas;
        private DetailBand Detail20;
        private XRLabel xrLabel196;
        private XRLabel xrLabel195;
        private XRLabel xrLabel194;
        private XRLabel xrLabel193;
        private XRLabel xrLabel192;
        private GroupHeaderBand GroupHeader20;
        private XRLabel xrLabel191;
        private XRLabel xrLabel190;
        private XRLabel xrLabel189;
        private XRLabel xrLabel188;
        private XRLabel xrLabel187;
        private DetailReportBand CarteirasDigitaisPorTipo;
        private DetailBand Detail21;
        private XRLabel xrLabel200;
        private XRLabel xrLabel201;
        private GroupHeaderBand GroupHeader21;
        private XRLabel xrLabel197;
        private XRLabel xrLabel198;
        private XRLabel xrLabel199;
        private GroupFooterBand GroupFooter15;
        private XRLabel xrLabel202;

        #endregion

        #region Propriedades auxiliares

        /// <summary>
        /// Fixed title returned regardless of the parameter values; it does not reflect the
        /// selected shift.
        /// </summary>
        public string TituloRelatorio
        {
            get { return "Conferência de turno"; }
        }

        public string SubTituloRelatorio
        {
            get { return ""; }
        }

        /// <summary>
        /// Constant description text exposed through IRelatorioParametros alongside the title.
        /// </summary>
        public string DescricaoDetalhada
        {
            get { return "Relatório de conferência de turno."; }
        }

        /// <summary>
        /// Backing field for Favorito; writing it directly skips the event the property setter
        /// publishes.
        /// </summary>
        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            // Every assignment publishes a FavoritouRelatorioEvent carrying this report and the
            // new value, even when the value is unchanged, so setting true twice raises two
            // events.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Fixed at true for this report; no parameter changes it.
        /// </summary>
        public bool Retrato
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// ********************* Parametros
        /// </summary>

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

         /// <summary>
         /// Holds the shift chosen by the user; only its Referencia string is read, both for
         /// validation and as the key sent to the service.
         /// </summary>
         private readonly SelecaoViewModel<TurnoDto> _turno;
         /// <summary>
         /// Drives the visibility of both item bands, ItensVendidos and ItensComprados.
         /// </summary>
         private readonly BoleanoViewModel _mostrarItens;
         /// <summary>
         /// Drives ParcelasRecebidas and ParcelasGeradasDeRecebimentosParciais together.
         /// </summary>
         private readonly BoleanoViewModel _mostrarDetalhamentoParcelasRecebidas;
         /// <summary>
         /// Drives only MovimentacoesPrazoParcelas.
         /// </summary>
         private readonly BoleanoViewModel _mostrarDetalhamentoParcelasMovimentacaoPrazo;

         /// <summary>
         /// Parameters are created after the designer setup and appended in a fixed order, so
         /// Parametros lists the shift first and then the three switches in the order they are
         /// added here.
         /// </summary>
         public ConferenciaTurno()
         {
             InitializeComponent();

             // The selection is built with the title "Turno", the view name string and a true
             // flag, and is kept in a field so ObterRelatorio can read the user's choice later.
             _turno = new SelecaoViewModel<TurnoDto>(new SelecaoDto { Titulo = "Turno" },
                 "TurnoListaView", true);
             Parametros.Add(_turno);

             // Every switch starts at false, so unless the user turns it on, the matching optional
             // bands are hidden once ObterRelatorio runs.
             _mostrarItens = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar itens", Valor = false }, "");
             Parametros.Add(_mostrarItens);

             _mostrarDetalhamentoParcelasRecebidas = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar detalhamento das parcelas recebidas", Valor = false }, "");
             Parametros.Add(_mostrarDetalhamentoParcelasRecebidas);

             _mostrarDetalhamentoParcelasMovimentacaoPrazo = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar detalhamento das parcelas nas vendas a prazo", Valor = false }, "");
             Parametros.Add(_mostrarDetalhamentoParcelasMovimentacaoPrazo);
         }
        
        /// <summary>
        /// MONTAR RELATORIO
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Runs before the service call, so a missing shift fails fast with a message and no
            // request is sent.
            ValidarParametros();

            // The report engine binds to a collection, so the single DTO returned by the service
            // is wrapped in a list; the report and subreport then each see exactly one record.
            List<ConferenciaTurnoDto> data = new List<ConferenciaTurnoDto>();
            // Awaits ObterConferenciaTurno through the service channel, passing the selected
            // shift's Referencia; any failure from the call propagates out of this method.
            data.Add(await DadosSistema.GetService().Canal<ITurnoRelatorioModuleService, Task<ConferenciaTurnoDto>>(x => x.ObterConferenciaTurno(_turno.Referencia)));

            // Convenio_BeforePrint later casts DataSource back to List<ConferenciaTurnoDto>, so
            // replacing this with another collection type would make that cast yield null and hide
            // the Convenio band.
            DataSource = data;

            // Resumo Caixa
            ResumoDeCaixa.ReportSource = new ConferenciaTurnoResumoCaixa()
            {
                DataSource = DataSource
            };

            // Visibility is reassigned on every call from the current switch values, so a second
            // call with different choices shows or hides the bands again instead of keeping the
            // earlier state.
            ItensVendidos.Visible = _mostrarItens.Valor;
            ItensComprados.Visible = _mostrarItens.Valor;
            ParcelasRecebidas.Visible = _mostrarDetalhamentoParcelasRecebidas.Valor;
            ParcelasGeradasDeRecebimentosParciais.Visible = _mostrarDetalhamentoParcelasRecebidas.Valor;
            MovimentacoesPrazoParcelas.Visible = _mostrarDetalhamentoParcelasMovimentacaoPrazo.Valor;

            // Returns this same instance with its data and visibility set, not a copy, so callers
            // print the object the parameters belong to.
            return this;
        }

        #region Validações

        /// <summary>
        /// Only the shift is required; the three switches always have a value and need no check.
        /// </summary>
        private void ValidarParametros()
        {
            // Null, empty and whitespace-only references are all rejected, so a Referencia of "
            // " throws just like a missing one.
            if (string.IsNullOrWhiteSpace(_turno.Referencia))
            {
                throw new Exception("O turno deve ser informado.");
            }
        }

        #endregion

        /// <summary>
        /// Print-time handler that decides, from the bound data, whether the Convenio band is
        /// rendered at all.
        /// </summary>
        private void Convenio_BeforePrint(object sender, PrintEventArgs e)
        {
            // Oculta a banda de Convenios caso não possua itens
            var dtos = DataSource as List<ConferenciaTurnoDto>;

            // The band is cancelled when the cast yields null, or when no DTO has any entry in
            // TotalDescontosConvenios. With the single DTO set by ObterRelatorio and an empty
            // discount collection, Any returns false, the negation gives true, and the band is
            // skipped.
            e.Cancel = dtos == null || !dtos.Any(x => x.TotalDescontosConvenios.Any());
        }
    }
}
