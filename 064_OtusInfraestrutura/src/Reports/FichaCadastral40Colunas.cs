/*
 * Builds a printable registration sheet for one person on narrow roll paper, as a DevExpress
 * report whose bands bind to a single PessoaDto. The report can be filled in two ways. Processar
 * takes the person already placed in ParametrosImpressaoDireta and renders the document at once.
 * ObterRelatorio needs a person chosen in the selection parameter added by the constructor,
 * fetches that person from a remote service, and returns the report without rendering it. Both
 * paths fill the company name and CNPJ labels, and each hides the group band whose person data is
 * a null object.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Infraestrutura.Reports
{
    public class FichaCadastral40Colunas : XtraReport, IRelatorioParametros40Colunas
    {
        /// <summary>
        /// The person picker. Its Referencia is the only input ObterRelatorio reads, and it is
        /// exposed through Parametros so a host can fill it.
        /// </summary>
        private readonly SelecaoViewModel<PessoaDto> _pessoa;
        #region Propriedades

        public IList<TipoViewModelBase> Parametros { get; set; } = new List<TipoViewModelBase>();

        public string TituloRelatorio
        {
            get
            {
                return "Ficha cadastral - 40 colunas";
            }
        }

        public string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public bool Retrato
        {
            get
            {
                return true;
            }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Dados cadastrais da pessoa selecionada.";
            }
        }

        private bool _favorito;
        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public IParametros ParametrosImpressaoDireta { get; set; }

        #endregion
        public FichaCadastral40Colunas()
        {
            InitializeComponent();

            _pessoa = new SelecaoViewModel<PessoaDto>(new SelecaoDto {Titulo = "Pessoa"}, "PessoaListaView", true);
            // Parameters holds exactly this one entry after construction.
            Parametros.Add(_pessoa);
        }

        public XtraReport Processar()
        {
            try
            {
                var dados = ParametrosImpressaoDireta.Objeto as PessoaDto;
                // Wrapping the single person in a one-item list makes the report walk one record,
                // so the Detail band and group headers print once.
                DataSource = new List<PessoaDto> { dados };

                Empresa.Text = DadosSistema.EmpresaLogada.Nome;
                CNPJ.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
                // Margins are 42 and 45 on the sides and zero at top and bottom, so the designer's
                // margin warning is switched off here.
                base.ShowPrintMarginsWarning = false;

                // Each person carries both Fisica and Juridica. The part holding the null-object
                // type has its band hidden, so an individual shows the FÍSICA block and hides
                // JURÍDICA.
                Fisica.Visible = !(dados.Fisica).Is<FisicaDtoNull>();
                Juridica.Visible = !(dados.Juridica).Is<JuridicaDtoNull>();

                // Rendering happens only after the data and band visibility are set, so the built
                // pages reflect them.
                CreateDocument();
            }
            catch (Exception ex)
            {
                // On any failure the message goes to a dialog, and the method still returns this
                // report.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, System.Windows.HorizontalAlignment.Center);
            }
            return this;
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Throws before any remote call when no person is chosen.
            ValidarParametros();
            Empresa.Text = DadosSistema.EmpresaLogada.Nome;
            CNPJ.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            var pessoa = _pessoa.Referencia;
            // Sends the selected reference string to ObterPessoa over the service channel and
            // awaits the person DTO.
            var dados = await DadosSistema.GetService().Canal<IPessoaRelatorioModuleService, Task<PessoaDto>>(service => service.ObterPessoa(pessoa));
            DataSource = new List<PessoaDto> { dados };
            // This path hides the company and title header. Unlike Processar, it never calls
            // CreateDocument, so rendering is left to the caller.
            GroupHeader1.Visible = false;

            Fisica.Visible = !(dados.Fisica).Is<FisicaDtoNull>();
            Juridica.Visible = !(dados.Juridica).Is<JuridicaDtoNull>();

            return this;
        }

        private void ValidarParametros()
        {
            // A null, empty or whitespace-only reference counts as no selection.
            if (string.IsNullOrWhiteSpace(_pessoa.Referencia))
            {
                throw new Exception("Selecione uma pessoa.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Container-held components are released only on an explicit Dispose, not when
            // finalizing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// Evaluates to the current date and time when the report runs.
        /// </summary>
        private CalculatedField Data;
        /// <summary>
        /// Blanks Fisica.DataNascimento when it equals the default date 01/01/0001. The birth-date
        /// label binds to this field instead of the raw value.
        /// </summary>
        private CalculatedField DataNascimento;
        /// <summary>
        /// Nested list of Personalizado.Campos. It prints only the rows whose ExibirImpressao is
        /// true, under an "OUTRAS INFORMAÇÕES" header.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader;
        private XRLabel Empresa;
        private XRLabel CNPJ;
        private XRLabel xrLabel14;
        private XRLabel xrLabel1;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRLabel xrLabel57;
        private XRLabel xrLabel6;
        private XRLabel xrLabel19;
        private XRLabel xrLabel7;
        private XRLabel xrLabel23;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel37;
        private XRLabel xrLabel5;
        private XRLabel xrLabel18;
        private XRLabel xrLabel38;
        private XRLabel xrLabel36;
        private XRLabel xrLabel40;
        private XRLabel xrLabel39;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel69;
        private XRLabel xrLabel70;
        private XRLabel xrLabel58;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel54;
        private XRLabel xrLabel53;
        private XRLabel xrLabel49;
        private XRLabel xrLabel50;
        private XRLabel xrLabel121;
        private XRLabel xrLabel122;
        private XRLabel xrLabel55;
        private XRLabel xrLabel56;
        private XRLabel xrLabel59;
        private XRLabel xrLabel3;
        private XRLabel xrLabel16;
        private XRLabel xrLabel10;
        private XRLabel xrLabel21;
        private XRLabel xrLabel11;
        private XRLabel xrLabel25;
        private XRLabel xrLabel12;
        private XRLabel xrLabel22;
        private XRLabel xrLabel13;
        private XRLabel xrLabel26;
        private XRLabel xrLabel4;
        private XRLabel xrLabel17;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel20;
        private XRLabel xrLabel24;
        private XRLabel xrLabel64;
        private XRLabel xrLabel63;
        private XRLabel xrLabel2;
        private XRLabel xrLabel15;
        private XRLabel xrLabel65;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private XRLabel xrLabel76;
        private XRLabel xrLabel75;
        private XRLabel xrLabel74;
        private XRLabel xrLabel78;
        private XRLabel xrLabel79;
        private XRLabel xrLabel77;
        private XRLabel xrLabel66;
        private XRLabel xrLabel28;
        private XRLabel xrLabel81;
        private XRLabel xrLabel80;
        private XRLabel xrLabel27;
        private XRLabel Titulo;
        private ReportFooterBand ReportFooter1;
        private XRLabel xrLabel82;
        private XRRichText dataHoraImpressao;
        /// <summary>
        /// Company, CNPJ and title block. ObterRelatorio hides it.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private GroupHeaderBand GroupHeader2;
        private GroupHeaderBand Fisica;
        private GroupHeaderBand Juridica;

        /// <summary>
        /// Lays out the report in tenths of a millimetre on a custom roll page 730 wide. The
        /// printable width is 730 − 42 − 45 = 643, so full-width labels start near 2.56, are about
        /// 640.44 wide, and end at about 643. Group headers print outer to inner by Level:
        /// GroupHeader1 (3), GroupHeader2 (2), Fisica (1), Juridica (0). After them comes Detail
        /// with address, phones, e-mails and notes. The footer, with print time, signature line and
        /// credits, is kept together and pushed to the page bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FichaCadastral40Colunas));
            this.Detail = new DetailBand();
            this.xrLabel28 = new XRLabel();
            this.xrLabel66 = new XRLabel();
            this.xrLabel77 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel65 = new XRLabel();
            this.xrLabel72 = new XRLabel();
            this.xrLabel73 = new XRLabel();
            this.xrLabel76 = new XRLabel();
            this.xrLabel75 = new XRLabel();
            this.xrLabel74 = new XRLabel();
            this.xrLabel78 = new XRLabel();
            this.xrLabel79 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel64 = new XRLabel();
            this.xrLabel63 = new XRLabel();
            this.xrLabel62 = new XRLabel();
            this.xrLabel61 = new XRLabel();
            this.xrLabel60 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel59 = new XRLabel();
            this.xrLabel56 = new XRLabel();
            this.xrLabel55 = new XRLabel();
            this.xrLabel122 = new XRLabel();
            this.xrLabel121 = new XRLabel();
            this.xrLabel50 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.xrLabel53 = new XRLabel();
            this.xrLabel54 = new XRLabel();
            this.xrLabel52 = new XRLabel();
            this.xrLabel51 = new XRLabel();
            this.xrLabel58 = new XRLabel();
            this.xrLabel70 = new XRLabel();
            this.xrLabel69 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel43 = new XRLabel();
            this.xrLabel42 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.xrLabel39 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel57 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.Titulo = new XRLabel();
            this.CNPJ = new XRLabel();
            this.Empresa = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.Data = new CalculatedField();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.DataNascimento = new CalculatedField();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel80 = new XRLabel();
            this.ReportHeader = new ReportHeaderBand();
            this.xrLabel81 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.ReportFooter1 = new ReportFooterBand();
            this.dataHoraImpressao = new XRRichText();
            this.xrLabel82 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.GroupHeader2 = new GroupHeaderBand();
            this.Fisica = new GroupHeaderBand();
            this.Juridica = new GroupHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataHoraImpressao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel28,
            this.xrLabel66,
            this.xrLabel77,
            this.xrLabel2,
            this.xrLabel15,
            this.xrLabel65,
            this.xrLabel72,
            this.xrLabel73,
            this.xrLabel76,
            this.xrLabel75,
            this.xrLabel74,
            this.xrLabel78,
            this.xrLabel79,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel20,
            this.xrLabel24,
            this.xrLabel64,
            this.xrLabel63,
            this.xrLabel62,
            this.xrLabel61,
            this.xrLabel60,
            this.xrLabel17,
            this.xrLabel4,
            this.xrLabel26,
            this.xrLabel13,
            this.xrLabel22,
            this.xrLabel12,
            this.xrLabel25,
            this.xrLabel11,
            this.xrLabel21,
            this.xrLabel10,
            this.xrLabel16,
            this.xrLabel3,
            this.xrLabel59});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 1054.722F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel28
            // 
            this.xrLabel28.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Observacao")});
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 1002.302F);
            this.xrLabel28.Multiline = true;
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(640.4377F, 52.41992F);
            this.xrLabel28.StylePriority.UseFont = false;
            // 
            // xrLabel66
            // 
            this.xrLabel66.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel66.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel66.Borders = BorderSide.Bottom;
            this.xrLabel66.Dpi = 254F;
            this.xrLabel66.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel66.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 943.8821F);
            this.xrLabel66.Name = "xrLabel66";
            this.xrLabel66.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel66.SizeF = new System.Drawing.SizeF(640.4374F, 58.41992F);
            this.xrLabel66.StylePriority.UseBackColor = false;
            this.xrLabel66.StylePriority.UseBorderDashStyle = false;
            this.xrLabel66.StylePriority.UseBorders = false;
            this.xrLabel66.StylePriority.UseFont = false;
            this.xrLabel66.Text = "OBSERVAÇÕES";
            // 
            // xrLabel77
            // 
            this.xrLabel77.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmailOrcamentoPrincipal.Endereco")});
            this.xrLabel77.Dpi = 254F;
            this.xrLabel77.LocationFloat = new DevExpress.Utils.PointFloat(225.8226F, 865.0036F);
            this.xrLabel77.Name = "xrLabel77";
            this.xrLabel77.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel77.SizeF = new System.Drawing.SizeF(417.1774F, 52.42004F);
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(3.562574F, 655.3235F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(221.2601F, 52.42004F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "Principal:";
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmailPrincipal.Endereco")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(225.8226F, 655.3228F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(415.6147F, 52.42078F);
            // 
            // xrLabel65
            // 
            this.xrLabel65.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel65.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel65.Borders = BorderSide.Bottom;
            this.xrLabel65.Dpi = 254F;
            this.xrLabel65.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel65.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 596.9023F);
            this.xrLabel65.Name = "xrLabel65";
            this.xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel65.SizeF = new System.Drawing.SizeF(640.4377F, 58.42029F);
            this.xrLabel65.StylePriority.UseBackColor = false;
            this.xrLabel65.StylePriority.UseBorderDashStyle = false;
            this.xrLabel65.StylePriority.UseBorders = false;
            this.xrLabel65.StylePriority.UseFont = false;
            this.xrLabel65.Text = "E-MAILS";
            // 
            // xrLabel72
            // 
            this.xrLabel72.Dpi = 254F;
            this.xrLabel72.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel72.LocationFloat = new DevExpress.Utils.PointFloat(2.56265F, 707.7435F);
            this.xrLabel72.Name = "xrLabel72";
            this.xrLabel72.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel72.SizeF = new System.Drawing.SizeF(222.26F, 52.42004F);
            this.xrLabel72.StylePriority.UseFont = false;
            this.xrLabel72.Text = "Cobrança:";
            // 
            // xrLabel73
            // 
            this.xrLabel73.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmailCobrancaPrincipal.Endereco")});
            this.xrLabel73.Dpi = 254F;
            this.xrLabel73.LocationFloat = new DevExpress.Utils.PointFloat(225.8226F, 707.7435F);
            this.xrLabel73.Name = "xrLabel73";
            this.xrLabel73.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel73.SizeF = new System.Drawing.SizeF(415.6147F, 52.42004F);
            // 
            // xrLabel76
            // 
            this.xrLabel76.Dpi = 254F;
            this.xrLabel76.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel76.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 865.0036F);
            this.xrLabel76.Name = "xrLabel76";
            this.xrLabel76.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel76.SizeF = new System.Drawing.SizeF(223.26F, 52.42004F);
            this.xrLabel76.StylePriority.UseFont = false;
            this.xrLabel76.Text = "Orçamento:";
            // 
            // xrLabel75
            // 
            this.xrLabel75.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmailsNfePrincipal.Endereco")});
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(225.8226F, 812.5839F);
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel75.SizeF = new System.Drawing.SizeF(417.1776F, 52.41992F);
            // 
            // xrLabel74
            // 
            this.xrLabel74.Dpi = 254F;
            this.xrLabel74.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel74.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 812.5836F);
            this.xrLabel74.Name = "xrLabel74";
            this.xrLabel74.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel74.SizeF = new System.Drawing.SizeF(223.26F, 52.42017F);
            this.xrLabel74.StylePriority.UseFont = false;
            this.xrLabel74.Text = "NF-e:";
            // 
            // xrLabel78
            // 
            this.xrLabel78.Dpi = 254F;
            this.xrLabel78.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel78.LocationFloat = new DevExpress.Utils.PointFloat(2.562648F, 760.1636F);
            this.xrLabel78.Name = "xrLabel78";
            this.xrLabel78.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel78.SizeF = new System.Drawing.SizeF(223.26F, 52.41992F);
            this.xrLabel78.StylePriority.UseFont = false;
            this.xrLabel78.Text = "Comercial:";
            // 
            // xrLabel79
            // 
            this.xrLabel79.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EmailComercialPrincipal.Endereco")});
            this.xrLabel79.Dpi = 254F;
            this.xrLabel79.LocationFloat = new DevExpress.Utils.PointFloat(225.8226F, 760.1636F);
            this.xrLabel79.Name = "xrLabel79";
            this.xrLabel79.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel79.SizeF = new System.Drawing.SizeF(415.6147F, 52.41986F);
            // 
            // xrLabel8
            // 
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 411.3529F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(210.0145F, 52.41992F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.Text = "Principal:";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 516.1941F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(210.0093F, 52.42004F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.Text = "Celular:";
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TelefonePrincipal.ToText")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(212.5657F, 411.3539F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(430.4232F, 52.41992F);
            // 
            // xrLabel24
            // 
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Celulares.ToText")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(212.5648F, 516.1941F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(430.4238F, 52.42017F);
            // 
            // xrLabel64
            // 
            this.xrLabel64.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TelefoneComercial.ToText")});
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.LocationFloat = new DevExpress.Utils.PointFloat(215.326F, 463.774F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel64.SizeF = new System.Drawing.SizeF(427.6626F, 52.41992F);
            // 
            // xrLabel63
            // 
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 463.774F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new System.Drawing.SizeF(210.0093F, 52.41992F);
            this.xrLabel63.StylePriority.UseFont = false;
            this.xrLabel63.Text = "Comercial:";
            // 
            // xrLabel62
            // 
            this.xrLabel62.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel62.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel62.Borders = BorderSide.Bottom;
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 352.9328F);
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel62.SizeF = new System.Drawing.SizeF(640.4374F, 58.41968F);
            this.xrLabel62.StylePriority.UseBackColor = false;
            this.xrLabel62.StylePriority.UseBorderDashStyle = false;
            this.xrLabel62.StylePriority.UseBorders = false;
            this.xrLabel62.StylePriority.UseFont = false;
            this.xrLabel62.Text = "TELEFONES";
            // 
            // xrLabel61
            // 
            this.xrLabel61.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Cep")});
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(91.04671F, 268.1007F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel61.SizeF = new System.Drawing.SizeF(551.9533F, 52.41992F);
            // 
            // xrLabel60
            // 
            this.xrLabel60.Dpi = 254F;
            this.xrLabel60.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel60.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 268.1007F);
            this.xrLabel60.Name = "xrLabel60";
            this.xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel60.SizeF = new System.Drawing.SizeF(88.49557F, 52.41992F);
            this.xrLabel60.StylePriority.UseFont = false;
            this.xrLabel60.Text = "CEP:";
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Complemento")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(258.1788F, 215.6806F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(384.8215F, 52.42017F);
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2.551166F, 215.6806F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(255.6277F, 52.42004F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "Complemento:";
            // 
            // xrLabel26
            // 
            this.xrLabel26.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Municipio.UF.Sigla")});
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(503.7535F, 163.261F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(139.2466F, 52.41968F);
            // 
            // xrLabel13
            // 
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(437.4526F, 163.261F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(66.30087F, 52.41943F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.Text = "UF:";
            // 
            // xrLabel22
            // 
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Municipio.Nome")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(196.2753F, 163.261F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(241.1774F, 52.41992F);
            // 
            // xrLabel12
            // 
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 163.261F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(189.6079F, 52.41992F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "Município:";
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Bairro")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(144.9903F, 110.8409F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(292.4624F, 52.42004F);
            // 
            // xrLabel11
            // 
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 110.8409F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(142.4276F, 52.42004F);
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.Text = "Bairro:";
            // 
            // xrLabel21
            // 
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Numero")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(503.7535F, 110.8399F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(139.2466F, 52.42004F);
            // 
            // xrLabel10
            // 
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(437.4526F, 110.8409F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(66.30087F, 52.42004F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.Text = "Nº:";
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EnderecoPrincipal.Logradouro")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(212.5719F, 58.41978F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(430.4281F, 52.42004F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 58.41978F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(210.0093F, 52.42004F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.Text = "Endereço:";
            // 
            // xrLabel59
            // 
            this.xrLabel59.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel59.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel59.Borders = BorderSide.Bottom;
            this.xrLabel59.Dpi = 254F;
            this.xrLabel59.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 0F);
            this.xrLabel59.Name = "xrLabel59";
            this.xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel59.SizeF = new System.Drawing.SizeF(640.4374F, 58.41992F);
            this.xrLabel59.StylePriority.UseBackColor = false;
            this.xrLabel59.StylePriority.UseBorderDashStyle = false;
            this.xrLabel59.StylePriority.UseBorders = false;
            this.xrLabel59.StylePriority.UseFont = false;
            this.xrLabel59.Text = "ENDEREÇO PRINCIPAL";
            // 
            // xrLabel56
            // 
            this.xrLabel56.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Juridica.RegistroMunicipal")});
            this.xrLabel56.Dpi = 254F;
            this.xrLabel56.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(399.0846F, 215.6807F);
            this.xrLabel56.Name = "xrLabel56";
            this.xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel56.SizeF = new System.Drawing.SizeF(241.3527F, 52.42015F);
            this.xrLabel56.StylePriority.UseFont = false;
            // 
            // xrLabel55
            // 
            this.xrLabel55.Dpi = 254F;
            this.xrLabel55.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(321.7578F, 215.6806F);
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel55.SizeF = new System.Drawing.SizeF(77.32681F, 52.42004F);
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.Text = "RM:";
            // 
            // xrLabel122
            // 
            this.xrLabel122.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Ie.Numero")});
            this.xrLabel122.Dpi = 254F;
            this.xrLabel122.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel122.LocationFloat = new DevExpress.Utils.PointFloat(58.96001F, 215.6806F);
            this.xrLabel122.Name = "xrLabel122";
            this.xrLabel122.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel122.SizeF = new System.Drawing.SizeF(262.7977F, 52.41963F);
            this.xrLabel122.StylePriority.UseFont = false;
            // 
            // xrLabel121
            // 
            this.xrLabel121.Dpi = 254F;
            this.xrLabel121.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel121.LocationFloat = new DevExpress.Utils.PointFloat(0F, 215.6802F);
            this.xrLabel121.Name = "xrLabel121";
            this.xrLabel121.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel121.SizeF = new System.Drawing.SizeF(58.96F, 52.42F);
            this.xrLabel121.StylePriority.UseFont = false;
            this.xrLabel121.Text = "IE:";
            // 
            // xrLabel50
            // 
            this.xrLabel50.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Juridica.Cnpj")});
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(107.0049F, 163.2603F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel50.SizeF = new System.Drawing.SizeF(533.4324F, 52.42041F);
            this.xrLabel50.StylePriority.UseFont = false;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(0F, 163.2603F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new System.Drawing.SizeF(107.0049F, 52.4198F);
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.Text = "CNPJ:";
            // 
            // xrLabel53
            // 
            this.xrLabel53.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Juridica.NomeDoResponsavel")});
            this.xrLabel53.Dpi = 254F;
            this.xrLabel53.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(228.8475F, 110.8402F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel53.SizeF = new System.Drawing.SizeF(411.5897F, 52.41888F);
            this.xrLabel53.StylePriority.UseFont = false;
            // 
            // xrLabel54
            // 
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(0F, 110.8402F);
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel54.SizeF = new System.Drawing.SizeF(228.8475F, 52.42004F);
            this.xrLabel54.StylePriority.UseFont = false;
            this.xrLabel54.Text = "Responsável:";
            // 
            // xrLabel52
            // 
            this.xrLabel52.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Juridica.NomeFantasia")});
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(164.7899F, 58.42013F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new System.Drawing.SizeF(475.6477F, 52.4198F);
            this.xrLabel52.StylePriority.UseFont = false;
            // 
            // xrLabel51
            // 
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42013F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(164.7899F, 52.41992F);
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.Text = "Fantasia:";
            // 
            // xrLabel58
            // 
            this.xrLabel58.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel58.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel58.Borders = BorderSide.Bottom;
            this.xrLabel58.Dpi = 254F;
            this.xrLabel58.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(1.000074F, 0F);
            this.xrLabel58.Name = "xrLabel58";
            this.xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel58.SizeF = new System.Drawing.SizeF(640.4374F, 58.4201F);
            this.xrLabel58.StylePriority.UseBackColor = false;
            this.xrLabel58.StylePriority.UseBorderDashStyle = false;
            this.xrLabel58.StylePriority.UseBorders = false;
            this.xrLabel58.StylePriority.UseFont = false;
            this.xrLabel58.Text = "JURÍDICA";
            // 
            // xrLabel70
            // 
            this.xrLabel70.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.PessoasAutorizadasToText")});
            this.xrLabel70.Dpi = 254F;
            this.xrLabel70.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel70.LocationFloat = new DevExpress.Utils.PointFloat(350.997F, 510.1998F);
            this.xrLabel70.Name = "xrLabel70";
            this.xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel70.SizeF = new System.Drawing.SizeF(292.003F, 50.4201F);
            this.xrLabel70.StylePriority.UseFont = false;
            // 
            // xrLabel69
            // 
            this.xrLabel69.Dpi = 254F;
            this.xrLabel69.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel69.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 510.2F);
            this.xrLabel69.Name = "xrLabel69";
            this.xrLabel69.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel69.SizeF = new System.Drawing.SizeF(348.4344F, 50.41998F);
            this.xrLabel69.StylePriority.UseFont = false;
            this.xrLabel69.Text = "Pessoas autorizadas:";
            // 
            // xrLabel44
            // 
            this.xrLabel44.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Naturalidade.ToText")});
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(287.3975F, 459.7799F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new System.Drawing.SizeF(355.6025F, 50.41992F);
            this.xrLabel44.StylePriority.UseFont = false;
            // 
            // xrLabel43
            // 
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(2.562646F, 459.7799F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new System.Drawing.SizeF(284.8348F, 50.41998F);
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.Text = "Naturalidade:";
            // 
            // xrLabel42
            // 
            this.xrLabel42.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Profissao.Descricao")});
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(240.0478F, 409.3599F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new System.Drawing.SizeF(402.9523F, 50.41998F);
            this.xrLabel42.StylePriority.UseFont = false;
            // 
            // xrLabel41
            // 
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 409.3599F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new System.Drawing.SizeF(237.4851F, 50.41998F);
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.Text = "Profissão:";
            // 
            // xrLabel39
            // 
            this.xrLabel39.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Conjuge")});
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(215.3374F, 358.94F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new System.Drawing.SizeF(427.6628F, 50.41998F);
            this.xrLabel39.StylePriority.UseFont = false;
            // 
            // xrLabel40
            // 
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 358.94F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new System.Drawing.SizeF(212.7748F, 50.41998F);
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.Text = "Cônjuge:";
            // 
            // xrLabel36
            // 
            this.xrLabel36.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Apelido")});
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(192.1875F, 308.5201F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel36.SizeF = new System.Drawing.SizeF(450.8128F, 50.4201F);
            this.xrLabel36.StylePriority.UseFont = false;
            // 
            // xrLabel38
            // 
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 308.5201F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new System.Drawing.SizeF(189.6079F, 50.41998F);
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.Text = "Apelido:";
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataNascimento", "{0:dd/MM/yyyy}")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(314.2367F, 258.1F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(328.7634F, 50.41986F);
            this.xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 258.1F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(311.674F, 50.42004F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.Text = "Data nascimento:";
            // 
            // xrLabel37
            // 
            this.xrLabel37.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.NomeMae")});
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(258.1787F, 207.6799F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new System.Drawing.SizeF(384.8214F, 50.42004F);
            this.xrLabel37.StylePriority.UseFont = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 207.6799F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(255.6161F, 50.41998F);
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.Text = "Nome da mãe:";
            // 
            // xrLabel34
            // 
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.NomePai")});
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(258.1787F, 157.2598F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new System.Drawing.SizeF(384.8213F, 50.41998F);
            this.xrLabel34.StylePriority.UseFont = false;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 157.2598F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(255.6162F, 50.41998F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.Text = "Nome do pai:";
            // 
            // xrLabel48
            // 
            this.xrLabel48.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Cnh.Categoria")});
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(559.1215F, 106.8399F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel48.SizeF = new System.Drawing.SizeF(83.87872F, 50.41995F);
            this.xrLabel48.StylePriority.UseFont = false;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(378.4926F, 106.8399F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(180.629F, 50.42001F);
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.Text = "Categoria:";
            // 
            // xrLabel46
            // 
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Cnh.Numero")});
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(124.4575F, 106.8399F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new System.Drawing.SizeF(254.0352F, 50.41998F);
            this.xrLabel46.StylePriority.UseFont = false;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 106.8399F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new System.Drawing.SizeF(121.8948F, 50.42001F);
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.Text = "CNH:";
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Fisica.Rg.Numero")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(427.4527F, 56.41978F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(215.5476F, 50.42001F);
            this.xrLabel23.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(359.9667F, 56.41978F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(67.4859F, 50.42001F);
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.Text = "RG:";
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cpf")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(91.04671F, 56.41978F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(268.92F, 50.41998F);
            this.xrLabel19.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 56.41978F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(82.48406F, 50.42001F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "CPF:";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel57
            // 
            this.xrLabel57.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel57.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel57.Borders = BorderSide.Bottom;
            this.xrLabel57.Dpi = 254F;
            this.xrLabel57.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(2.562647F, 0F);
            this.xrLabel57.Name = "xrLabel57";
            this.xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel57.SizeF = new System.Drawing.SizeF(640.4376F, 56.42004F);
            this.xrLabel57.StylePriority.UseBackColor = false;
            this.xrLabel57.StylePriority.UseBorderDashStyle = false;
            this.xrLabel57.StylePriority.UseBorders = false;
            this.xrLabel57.StylePriority.UseFont = false;
            this.xrLabel57.Text = "FÍSICA";
            // 
            // xrLabel31
            // 
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cliente.LimiteCredito", "{0:0.00#}")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(324.3087F, 52.42008F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(318.68F, 52.41995F);
            this.xrLabel31.StylePriority.UseFont = false;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(2.551278F, 52.42008F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new System.Drawing.SizeF(321.7577F, 52.41998F);
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.Text = "Limite crédito:";
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DiaAcerto")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(258.1671F, 104.8402F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(384.8213F, 52.41992F);
            this.xrLabel30.StylePriority.UseFont = false;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2.551278F, 104.8402F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(255.6161F, 52.41998F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.Text = "Dia acerto:";
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Nome")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(153.3351F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(489.6534F, 52.42F);
            this.xrLabel14.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(2.551278F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(150.7841F, 52.42001F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.Text = "Nome:";
            // 
            // Titulo
            // 
            this.Titulo.BackColor = System.Drawing.Color.Transparent;
            this.Titulo.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Bottom)));
            this.Titulo.BorderWidth = 1.5F;
            this.Titulo.Dpi = 254F;
            this.Titulo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.Titulo.LocationFloat = new DevExpress.Utils.PointFloat(2.56265F, 128.6466F);
            this.Titulo.Name = "Titulo";
            this.Titulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.Titulo.SizeF = new System.Drawing.SizeF(640.4374F, 72.67096F);
            this.Titulo.StylePriority.UseBackColor = false;
            this.Titulo.StylePriority.UseBorders = false;
            this.Titulo.StylePriority.UseBorderWidth = false;
            this.Titulo.StylePriority.UseFont = false;
            this.Titulo.StylePriority.UseTextAlignment = false;
            this.Titulo.Text = "FICHA CADASTRAL";
            this.Titulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // CNPJ
            // 
            this.CNPJ.Dpi = 254F;
            this.CNPJ.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CNPJ.LocationFloat = new DevExpress.Utils.PointFloat(1.562516F, 52.42001F);
            this.CNPJ.Name = "CNPJ";
            this.CNPJ.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.CNPJ.SizeF = new System.Drawing.SizeF(641.4375F, 52.42F);
            this.CNPJ.StylePriority.UseFont = false;
            this.CNPJ.Text = "CNPJ";
            // 
            // Empresa
            // 
            this.Empresa.Dpi = 254F;
            this.Empresa.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Empresa.LocationFloat = new DevExpress.Utils.PointFloat(2.562515F, 0F);
            this.Empresa.Name = "Empresa";
            this.Empresa.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.Empresa.SizeF = new System.Drawing.SizeF(640.4375F, 52.42F);
            this.Empresa.StylePriority.UseFont = false;
            this.Empresa.Text = "Empresa";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.StylePriority.UseFont = false;
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Data
            // 
            this.Data.Expression = "Now()";
            this.Data.Name = "Data";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(PessoaDto);
            // 
            // DataNascimento
            // 
            this.DataNascimento.Expression = "Iif([Fisica.DataNascimento] == '01/01/0001',  '', [Fisica.DataNascimento])";
            this.DataNascimento.Name = "DataNascimento";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1,
            this.ReportHeader});
            this.DetailReport.DataMember = "Personalizado.Campos";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.FilterString = "[ExibirImpressao] = True";
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel80});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 84.16993F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel80
            // 
            this.xrLabel80.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Personalizado.Campos.ToText")});
            this.xrLabel80.Dpi = 254F;
            this.xrLabel80.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel80.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel80.Name = "xrLabel80";
            this.xrLabel80.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel80.SizeF = new System.Drawing.SizeF(641.4373F, 52.42F);
            this.xrLabel80.StylePriority.UseFont = false;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel81});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 58.42004F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel81
            // 
            this.xrLabel81.BackColor = System.Drawing.Color.LightGray;
            this.xrLabel81.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel81.Borders = BorderSide.Bottom;
            this.xrLabel81.Dpi = 254F;
            this.xrLabel81.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel81.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel81.Name = "xrLabel81";
            this.xrLabel81.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel81.SizeF = new System.Drawing.SizeF(641.4377F, 58.42004F);
            this.xrLabel81.StylePriority.UseBackColor = false;
            this.xrLabel81.StylePriority.UseBorderDashStyle = false;
            this.xrLabel81.StylePriority.UseBorders = false;
            this.xrLabel81.StylePriority.UseFont = false;
            this.xrLabel81.Text = "OUTRAS INFORMAÇÕES";
            // 
            // xrLabel27
            // 
            this.xrLabel27.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel27.Borders = BorderSide.Top;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(83.48406F, 130.7301F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(482.8451F, 86.28548F);
            this.xrLabel27.StylePriority.UseBorderDashStyle = false;
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "Assinatura";
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // ReportFooter1
            // 
            this.ReportFooter1.Controls.AddRange(new XRControl[] {
            this.dataHoraImpressao,
            this.xrLabel27,
            this.xrLabel82});
            this.ReportFooter1.Dpi = 254F;
            this.ReportFooter1.HeightF = 354.6673F;
            this.ReportFooter1.KeepTogether = true;
            this.ReportFooter1.Name = "ReportFooter1";
            this.ReportFooter1.PrintAtBottom = true;
            // 
            // dataHoraImpressao
            // 
            this.dataHoraImpressao.BorderDashStyle = BorderDashStyle.Dot;
            this.dataHoraImpressao.Borders = BorderSide.Top;
            this.dataHoraImpressao.Dpi = 254F;
            this.dataHoraImpressao.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.dataHoraImpressao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.dataHoraImpressao.Name = "dataHoraImpressao";
            this.dataHoraImpressao.Padding = new PaddingInfo(16, 16, 0, 16, 254F);
            this.dataHoraImpressao.SerializableRtfString = resources.GetString("dataHoraImpressao.SerializableRtfString");
            this.dataHoraImpressao.SizeF = new System.Drawing.SizeF(641.4373F, 60.3869F);
            this.dataHoraImpressao.StylePriority.UseBorderDashStyle = false;
            this.dataHoraImpressao.StylePriority.UseBorders = false;
            this.dataHoraImpressao.StylePriority.UseFont = false;
            this.dataHoraImpressao.StylePriority.UsePadding = false;
            // 
            // xrLabel82
            // 
            this.xrLabel82.Dpi = 254F;
            this.xrLabel82.LocationFloat = new DevExpress.Utils.PointFloat(0F, 217.0155F);
            this.xrLabel82.Multiline = true;
            this.xrLabel82.Name = "xrLabel82";
            this.xrLabel82.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel82.SizeF = new System.Drawing.SizeF(641.4373F, 137.6517F);
            this.xrLabel82.StylePriority.UseTextAlignment = false;
            this.xrLabel82.Text = "Desenvolvido por\r\n ZenriZo Tecnologia LTDA®\r\n  www.zenrizo.example";
            this.xrLabel82.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.Empresa,
            this.CNPJ,
            this.Titulo});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 201.3176F;
            this.GroupHeader1.Level = 3;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            this.xrLabel14,
            this.xrLabel1,
            this.xrLabel29,
            this.xrLabel30,
            this.xrLabel32,
            this.xrLabel31});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.HeightF = 174.6513F;
            this.GroupHeader2.Level = 2;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // Fisica
            // 
            this.Fisica.Controls.AddRange(new XRControl[] {
            this.xrLabel57,
            this.xrLabel6,
            this.xrLabel19,
            this.xrLabel7,
            this.xrLabel23,
            this.xrLabel45,
            this.xrLabel46,
            this.xrLabel47,
            this.xrLabel48,
            this.xrLabel33,
            this.xrLabel34,
            this.xrLabel35,
            this.xrLabel37,
            this.xrLabel5,
            this.xrLabel18,
            this.xrLabel38,
            this.xrLabel36,
            this.xrLabel40,
            this.xrLabel39,
            this.xrLabel41,
            this.xrLabel42,
            this.xrLabel43,
            this.xrLabel44,
            this.xrLabel69,
            this.xrLabel70});
            this.Fisica.Dpi = 254F;
            this.Fisica.HeightF = 586.0378F;
            this.Fisica.Level = 1;
            this.Fisica.Name = "Fisica";
            // 
            // Juridica
            // 
            this.Juridica.Controls.AddRange(new XRControl[] {
            this.xrLabel52,
            this.xrLabel51,
            this.xrLabel58,
            this.xrLabel54,
            this.xrLabel53,
            this.xrLabel49,
            this.xrLabel50,
            this.xrLabel121,
            this.xrLabel122,
            this.xrLabel55,
            this.xrLabel56});
            this.Juridica.Dpi = 254F;
            this.Juridica.HeightF = 287.6243F;
            this.Juridica.Name = "Juridica";
            // 
            // FichaCadastral40Colunas
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.ReportFooter1,
            this.GroupHeader1,
            this.GroupHeader2,
            this.Fisica,
            this.Juridica});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.Data,
            this.DataNascimento});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(42, 45, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 730;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.RollPaper = true;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataHoraImpressao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
