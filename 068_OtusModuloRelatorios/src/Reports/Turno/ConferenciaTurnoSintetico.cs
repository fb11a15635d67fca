/*
 * Builds a DevExpress report that checks one shift, from one summary record fetched from a remote
 * service. The constructor runs the designer setup and then registers three parameter view models
 * in Parametros: a shift picker and two yes/no toggles. A host fills those in and then calls
 * ObterRelatorio. That call rejects a missing shift, fetches the record through the service
 * channel, binds it as the only data row, and shows or hides two detail bands based on the
 * toggles. Setting Favorito publishes an event.
 */
namespace Otus.Modulo.Relatorios.Reports.Turno
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using DevExpress.XtraReports.UI;

    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Report.Events;

    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.Tipos;

    public partial class ConferenciaTurnoSintetico : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Shift picker whose Referencia is the key sent to the service; ValidarParametros rejects
        /// it when it is null, empty or whitespace.
        /// </summary>
        private readonly SelecaoViewModel<TurnoDto> _turno;
        /// <summary>
        /// Toggle read by ObterRelatorio to set the visibility of the ItensVendidos band; it starts
        /// as false, so that band is hidden unless the user opts in.
        /// </summary>
        private readonly BoleanoViewModel _mostrarItensVendidos;
        /// <summary>
        /// Toggle read by ObterRelatorio to set the visibility of the MovimentacoesAPrazo band; it
        /// also starts as false.
        /// </summary>
        private readonly BoleanoViewModel _mostrarMovimentacoesAPrazo;
        /// <summary>
        /// Backing value for Favorito; nothing is published when this field is written directly.
        /// </summary>
        private bool _favorito;

        /// <summary>
        /// Designer container released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.BindingSource bindingSource1;
        private DetailReportBand ParcelamentosReceber;
        private DetailBand Detail6;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel31;
        private GroupFooterBand GroupFooter6;
        private XRLabel xrLabel36;
        private FormattingRule ParcelamentoReceber;
        private FormattingRule ParcelamentoPagar;
        private DetailReportBand MovimentacoesPorTipo;
        private DetailBand Detail8;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel46;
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
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        /// <summary>
        /// Band shown or hidden on each ObterRelatorio call according to
        /// _mostrarMovimentacoesAPrazo.
        /// </summary>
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
        private CalculatedField DataPreDatado;
        /// <summary>
        /// Band shown or hidden on each ObterRelatorio call according to _mostrarItensVendidos.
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
        private CalculatedField afericaoToText;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;
        private XRCrossBandLine xrCrossBandLine3;
        private XRCrossBandLine xrCrossBandLine4;
        private XRCrossBandLine xrCrossBandLine5;
        private XRCrossBandLine xrCrossBandLine6;
        private XRCrossBandLine xrCrossBandLine7;
        private XRCrossBandLine xrCrossBandLine8;
        private XRLabel xrLabel6;
        private CalculatedField ContaLivroCaixaToText;
        private XRCrossBandLine xrCrossBandLine9;
        private XRCrossBandLine xrCrossBandLine10;
        private XRCrossBandLine xrCrossBandLine11;
        private XRCrossBandLine xrCrossBandLine12;
        private XRCrossBandLine xrCrossBandLine13;
        private XRCrossBandLine xrCrossBandLine14;
        private XRCrossBandLine xrCrossBandLine15;
        private GroupFooterBand GroupFooter5;
        private XRLine xrLine1;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private DetailReportBand LancamentosManuais;
        private DetailBand Detail1;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private GroupFooterBand GroupFooter7;
        private XRLabel xrLabel21;
        private XRCrossBandLine xrCrossBandLine16;
        private XRCrossBandLine xrCrossBandLine17;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;

        /// <summary>
        /// InitializeComponent must run before anything touches the bands. Parametros already holds
        /// an empty list from its property initializer, so the Add calls below have a list to fill.
        /// </summary>
        public ConferenciaTurnoSintetico()
        {
            InitializeComponent();
            // Shift selection titled "Turno". It is the first parameter added, ahead of the two
            // toggles.
            _turno = new SelecaoViewModel<TurnoDto>(new SelecaoDto { Titulo = "Turno" }, "TurnoListaView", true);
            Parametros.Add(_turno);

            _mostrarItensVendidos = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar itens", Valor = false }, "");
            Parametros.Add(_mostrarItensVendidos);

            _mostrarMovimentacoesAPrazo = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar lista de vendas a prazo", Valor = false }, "");
            Parametros.Add(_mostrarMovimentacoesAPrazo);
        }

        #region IRelatorioParametros
        public string TituloRelatorio => "Conferência de turno sintético";
        public string SubTituloRelatorio => "";
        public string DescricaoDetalhada => "Relatório de conferência de turno sintética.";

        /// <summary>
        /// Favorito belongs to the parameter interface; reading it just returns the stored flag.
        /// </summary>
        public bool Favorito
        {
            get => _favorito;
            set
            {
                // The field is stored before the event is raised, so a handler that reads Favorito
                // sees the new value. The event is published on every set, even when the value has
                // not changed.
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Always reports true; the interface exposes this as the report's portrait setting.
        /// </summary>
        public bool Retrato => true;

        /// <summary>
        /// The setter is protected, so outside code can change the list's contents but cannot
        /// replace the list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        #endregion

        /// <summary>
        /// Produces the finished report. It needs the parameters filled in first and throws when no
        /// shift has been chosen.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Validation runs before the await, so an empty shift reference never reaches the
            // service.
            ValidarParametros();

            // The report binds to a collection, so the single record is wrapped in a list. For
            // example, one shift gives a list of exactly one element, and the nested detail bands
            // expand from that one row.
            var conferenciaTurnoSinteticoList = new List<ConferenciaTurnoSinteticoDto>();

            // The selected shift's Referencia is passed to ObterConferenciaTurnoSintetico through
            // the channel. Whatever comes back is added without a check.
            var conferenciaTurnoSinteticoDto = await DadosSistema.GetService().Canal<ITurnoRelatorioModuleService, Task<ConferenciaTurnoSinteticoDto>>(x => x.ObterConferenciaTurnoSintetico(_turno.Referencia));
            conferenciaTurnoSinteticoList.Add(conferenciaTurnoSinteticoDto);

            // The DataSource is reassigned on each call, so running the same instance again
            // replaces the earlier data instead of adding to it.
            DataSource = conferenciaTurnoSinteticoList;

            // Visibility is set on every call, so a toggle changed between two runs takes effect
            // on the next one.
            ItensVendidos.Visible = _mostrarItensVendidos.Valor;
            MovimentacoesAPrazo.Visible = _mostrarMovimentacoesAPrazo.Valor;

            // Returns this same instance, already bound and configured, rather than a copy;
            // callers holding an earlier result see later changes.
            return this;
        }

        #region Métodos Auxiliares
        /// <summary>
        /// The only check is on the shift. The two toggles are booleans and need none.
        /// </summary>
        private void ValidarParametros()
        {
            // IsNullOrWhiteSpace treats null, "" and whitespace-only text alike, so each of them
            // stops the report with the exception below.
            if (string.IsNullOrWhiteSpace(_turno.Referencia))
            {
                throw new Exception("O turno deve ser informado.");
            }
        }
        #endregion

        /// <summary>
        /// Standard dispose pattern: designer components are released only on an explicit dispose,
        /// and the base report is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
