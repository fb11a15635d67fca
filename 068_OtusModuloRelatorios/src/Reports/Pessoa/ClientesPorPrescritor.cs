/*
 * Defines a report that lists clients grouped by prescriber, showing one row per record with its
 * issue date and person name. The constructor builds three user parameters: a start date, an end
 * date and a prescriber selection. `ObterRelatorio` passes these parameters to a service and uses
 * the result as the report's data, so the parameters must be filled before it is called.
 * `SubTituloRelatorio` builds a caption from the same parameter objects. Setting `Favorito`
 * publishes an event through the shared event publisher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraReports.UI;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Aw.EventArgs;
using MelriRa.Application.Main.Dto.Cliente;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class ClientesPorPrescritor : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// The fields below hold the same parameter objects listed in `Parametros`, so whatever the
        /// user enters there is what `SubTituloRelatorio` and `ObterRelatorio` read.
        /// </summary>
        private readonly DataViewModel _dataFinal;
        private readonly DataViewModel _dataInicial;
        private readonly SelecaoViewModel<PessoaDto> _pessoa;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private FormattingRule mostrarDetalhesVeiculo;
        private CalculatedField celulares;
        private XRLabel xrLabel7;
        private XRLabel xrLabel5;
        private XRLabel xrLabel92;
        private XRLabel xrLabel1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel93;
        private XRLabel xrLabel91;

        /// <summary>
        /// The list order set in the constructor is start date, end date, then prescriber.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ClientesPorPrescritor()
        {
            InitializeComponent();

            _dataInicial = new DataViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data de emissão inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TipoDto { Titulo = "Data de emissão final" });
            Parametros.Add(_dataFinal);

            // The validator accepts a person only when `Fisica.Prescritor` is not a
            // `PrescritorDtoNull`. Otherwise it shows the given message.
            _pessoa = new SelecaoValidacaoViewModel<PessoaDto>(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto { Titulo = "Prescritor" }, 
                                                                                              "PessoaListaView", 
                                                                                              new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.Prescritor.IsNot<PrescritorDtoNull>(), 
                                                                                                                                      "Selecione uma pessoa do tipo 'Prescritor'!", 
                                                                                                                                      TipoPessoaCadastro.Prescritor, System.Windows.HorizontalAlignment.Center),
                                                                                              true);
            Parametros.Add(_pessoa);
        }

        public string TituloRelatorio => "Clientes por prescritor";

        public string SubTituloRelatorio
        {
            get
            {
                // Both dates are formatted day/month/year. An unset date still prints whatever
                // `DataHora` holds.
                var dados = String.Format("De {0:dd/MM/yyyy} até {1:dd/MM/yyyy}", _dataInicial.DataHora, _dataFinal.DataHora);

                // The prescriber text is appended only when a selection has a non-empty
                // description. Otherwise the subtitle holds just the date range.
                if (!String.IsNullOrEmpty(_pessoa.DescricaoReferencia))
                    dados += String.Format(" Prescritor: {0}", _pessoa.DescricaoReferencia);

                return dados;
            }
        }

        public bool Retrato => true;

        /// <summary>
        /// The design-time object source set in `InitializeComponent` is replaced by the awaited
        /// service result. The method returns this same instance rather than a copy.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            DataSource = await DadosSistema.GetService().Canal<IPessoaRelatorioModuleService, Task<IEnumerable<InformacaoOticaDto>>>(service =>
                                            service.ObterPrescricoesOticas(_pessoa.Referencia, _dataInicial.DataHora, _dataFinal.DataHora));

            return this;
        }

        public string DescricaoDetalhada => "Lista de clientes por prescritor.";

        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            // The event is published on every assignment, even when the value is unchanged.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout units are tenths of a millimetre at 254 DPI, so the page is 2159 by 2794. Rows
        /// are grouped by `PrescritorNome` in ascending order. The group header prints the
        /// prescriber name and the column captions, and each detail row prints `DataEmissao` and
        /// `PessoaNome`.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel1 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel92 = new XRLabel();
            xrLabel7 = new XRLabel();
            mostrarDetalhesVeiculo = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            celulares = new CalculatedField();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            GroupHeader1 = new GroupHeaderBand();
            xrLabel93 = new XRLabel();
            xrLabel91 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel5 });
            Detail.Dpi = 254F;
            Detail.HeightF = 58.41999F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // xrLabel1
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PessoaNome") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(329.9725F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(1803.08F, 58.41999F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;

            // xrLabel5
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yyyy}") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(329.9725F, 58.41999F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // xrLabel92
            xrLabel92.BackColor = Color.Transparent;
            xrLabel92.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel92.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PrescritorNome") });
            xrLabel92.Dpi = 254F;
            xrLabel92.Font = new Font("Segoe UI", 11F);
            xrLabel92.LocationFloat = new DevExpress.Utils.PointFloat(208.2641F, 36.81122F);
            xrLabel92.Name = "xrLabel92";
            xrLabel92.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel92.SizeF = new SizeF(1924.789F, 66.41998F);
            xrLabel92.StylePriority.UseBackColor = false;
            xrLabel92.StylePriority.UseBorders = false;
            xrLabel92.StylePriority.UseFont = false;

            // xrLabel7
            xrLabel7.BackColor = Color.Gainsboro;
            xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 103.2312F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(329.9725F, 65.42002F);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Data de emissão";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // mostrarDetalhesVeiculo
            mostrarDetalhesVeiculo.Condition = "[Veiculo] == True";
            mostrarDetalhesVeiculo.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            mostrarDetalhesVeiculo.Name = "mostrarDetalhesVeiculo";

            // TopMargin
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 42.43935F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // Title
            Title.BackColor = Color.Transparent;
            Title.BorderColor = Color.Black;
            Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Title.BorderWidth = 1F;
            Title.Font = new Font("Times New Roman", 20F, System.Drawing.FontStyle.Bold);
            Title.ForeColor = Color.Maroon;
            Title.Name = "Title";

            // FieldCaption
            FieldCaption.BackColor = Color.Transparent;
            FieldCaption.BorderColor = Color.Black;
            FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.None;
            FieldCaption.BorderWidth = 1F;
            FieldCaption.Font = new Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            FieldCaption.ForeColor = Color.Maroon;
            FieldCaption.Name = "FieldCaption";

            // PageInfo
            PageInfo.BackColor = Color.Transparent;
            PageInfo.BorderColor = Color.Black;
            PageInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            PageInfo.BorderWidth = 1F;
            PageInfo.Font = new Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            PageInfo.ForeColor = Color.Black;
            PageInfo.Name = "PageInfo";

            // DataField
            DataField.BackColor = Color.Transparent;
            DataField.BorderColor = Color.Black;
            DataField.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DataField.BorderWidth = 1F;
            DataField.Font = new Font("Times New Roman", 10F);
            DataField.ForeColor = Color.Black;
            DataField.Name = "DataField";
            DataField.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);

            // celulares
            celulares.DataMember = "Itens";
            celulares.Expression = "[Pessoa.Celulares.Numero]";
            celulares.FieldType = FieldType.String;
            celulares.Name = "celulares";

            // objectDataSource1
            objectDataSource1.DataSource = typeof(InformacaoOticaDto);
            objectDataSource1.Name = "objectDataSource1";

            // GroupHeader1
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel93, xrLabel91, xrLabel92, xrLabel7 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("PrescritorNome", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 168.6512F;
            GroupHeader1.Name = "GroupHeader1";

            // xrLabel93
            xrLabel93.BackColor = Color.Gainsboro;
            xrLabel93.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel93.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel93.Dpi = 254F;
            xrLabel93.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel93.LocationFloat = new DevExpress.Utils.PointFloat(329.9725F, 103.2312F);
            xrLabel93.Name = "xrLabel93";
            xrLabel93.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel93.SizeF = new SizeF(1803.08F, 65.42002F);
            xrLabel93.StylePriority.UseBackColor = false;
            xrLabel93.StylePriority.UseBorderDashStyle = false;
            xrLabel93.StylePriority.UseBorders = false;
            xrLabel93.StylePriority.UseFont = false;
            xrLabel93.StylePriority.UsePadding = false;
            xrLabel93.StylePriority.UseTextAlignment = false;
            xrLabel93.Text = "Pessoa";
            xrLabel93.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel91
            xrLabel91.BackColor = Color.Transparent;
            xrLabel91.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel91.Dpi = 254F;
            xrLabel91.Font = new Font("Segoe UI Semibold", 11F);
            xrLabel91.LocationFloat = new DevExpress.Utils.PointFloat(0F, 36.81122F);
            xrLabel91.Name = "xrLabel91";
            xrLabel91.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel91.SizeF = new SizeF(208.2641F, 66.42001F);
            xrLabel91.StylePriority.UseBackColor = false;
            xrLabel91.StylePriority.UseBorders = false;
            xrLabel91.StylePriority.UseFont = false;
            xrLabel91.StylePriority.UsePadding = false;
            xrLabel91.StylePriority.UseTextAlignment = false;
            xrLabel91.Text = "Prescritor:";
            xrLabel91.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // ClientesPorPrescritor
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1 });
            CalculatedFields.AddRange(new CalculatedField[] { celulares });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            FormattingRuleSheet.AddRange(new FormattingRule[] { mostrarDetalhesVeiculo });
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 42);
            PageHeight = 2794;
            PageWidth = 2159;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField });
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
