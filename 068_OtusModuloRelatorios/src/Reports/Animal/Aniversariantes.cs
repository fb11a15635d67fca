/*
 * Report listing pets with birthdays in a day-and-month range, built on a DevExpress XtraReport.
 * The constructor builds three user parameters (start date, end date, sort order) with defaults
 * covering the current month. ObterRelatorio checks the range, asks the animal module service for
 * the rows using those parameters, and binds the result as the report data source. The layout in
 * InitializeComponent puts a grey header row over the detail columns, and the age column comes
 * from a calculated field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.Relatorios.Reports.Animal
{
    public class Aniversariantes : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        private readonly DiaMesViewModel _dataInicial;
        private readonly DiaMesViewModel _dataFinal;
        private readonly ComboBoxViewModel _ordenacoesComboBox;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private CalculatedField Idade;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;

        /// <summary>
        /// Filled in the constructor in this order: start date, end date, sort order.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public Aniversariantes()
        {
            InitializeComponent();

            var hoje = DateTime.Today;

            // data inicial no primeiro dia do mês atual
            _dataInicial = new DiaMesViewModel(new TipoDto
            {
                Titulo = "Data inicial"
            })
            {
                DataHora = new DateTime(hoje.Year, hoje.Month, 1)
            };
            Parametros.Add(_dataInicial);

            // data final no último dia do mês atual
            _dataFinal = new DiaMesViewModel(new TipoDto
            {
                Titulo = "Data final"
            })
            {
                // DaysInMonth ends the default range on the real last day, for example day 29 for
                // February in a leap year and day 30 in a 30-day month.
                DataHora = new DateTime(hoje.Year, hoje.Month, DateTime.DaysInMonth(hoje.Year, hoje.Month))
            };
            Parametros.Add(_dataFinal);

            var opcoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Nome"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Dia de nascimento"
                }
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = opcoes
            }, "");
            Parametros.Add(_ordenacoesComboBox);
        }
        
        public string TituloRelatorio { get => "Aniversariantes"; }

        /// <summary>
        /// Formats only day and month, read from the parameters when the property is read, so it
        /// shows the range the user last picked.
        /// </summary>
        public string SubTituloRelatorio { get => $"Pets aniversariantes de {_dataInicial.DataHora:dd/MM} a {_dataFinal.DataHora:dd/MM}"; }

        public bool Retrato { get => true; }

        public string DescricaoDetalhada { get => $"Relação de pets aniversariantes.\nO período considera apenas o dia e o mês de nascimento, independente do ano.\nPara períodos que viram o ano, informe a data inicial em dezembro e a data final em janeiro."; }

        private bool _favorito;
        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Validation runs first, so an invalid range throws before any service call. The service
        /// result replaces bindingSource1 as the DataSource, and the same report instance is
        /// returned.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            ValidarParametros();

            // The selected ordering item is passed to the service as it is.
            var tipoOrdenacao = _ordenacoesComboBox.ComboBox.ItemSelecionado;
            DataSource = await DadosSistema.GetService().Canal(async (IAnimalModuleService x) =>
                await x.ObterAniversariantes(_dataInicial.DataHora, _dataFinal.DataHora, tipoOrdenacao));

            return this;
        }

        private void ValidarParametros()
        {
            // PeriodoAniversario.Valido decides on the two DataHora values; when it returns false,
            // the exception stops report generation.
            if (!PeriodoAniversario.Valido(_dataInicial.DataHora, _dataFinal.DataHora))
                throw new Exception("Atenção: A data inicial não pode ser posterior à data final. Por favor, corrija o intervalo para continuar.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi. The five columns are about 602.5 + 127 +
        /// 293.7 + 602.5 + 392.4 ≈ 2018 wide, which matches the A4 width 2100 minus the 82 right
        /// margin. Each header label shares its column's X position and width. Age is computed in
        /// the report from DataNascimento and the local current time, not taken from the service.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel7 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel6 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            Idade = new CalculatedField();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel11, xrLabel10, xrLabel9, xrLabel8 });
            Detail.Dpi = 254F;
            Detail.HeightF = 58.42001F;
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeProprietario") });
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1023.167F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(602.4793F, 58.42001F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Telefone") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1625.646F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.NullValueText = " ";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(392.3539F, 58.42001F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "xrLabel11";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataNascimento", "{0:dd/MM/yyyy}") });
            xrLabel10.Dpi = 254F;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(729.4794F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(293.6875F, 58.42001F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "xrLabel10";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Idade") });
            xrLabel9.Dpi = 254F;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(602.4794F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(127F, 58.42001F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "xrLabel9";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Nome") });
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(602.4794F, 58.42001F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.Text = "xrLabel8";
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 5.291667F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 42.33333F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new Font("Segoe UI", 12F);
            GroupHeader1.HeightF = 58.42F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = Color.LightGray;
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1023.167F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(602.4794F, 58.41999F);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Nome proprietário";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.LightGray;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1625.646F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(392.3538F, 58.42F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Telefone";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.LightGray;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(729.4794F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(293.6875F, 58.42F);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Nascimento";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(602.4794F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(127F, 58.42F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Idade";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.LightGray;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(602.4794F, 58.42F);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Nome pet";
            // 
            // Idade
            // 
            Idade.DisplayName = "Idade";
            Idade.Expression = "DateDiffYear([DataNascimento],LocalDateTimeNow())";
            Idade.Name = "Idade";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(AnimalAniversarianteDto);
            // 
            // Aniversariantes
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1 });
            CalculatedFields.AddRange(new CalculatedField[] { Idade });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Margins = new System.Drawing.Printing.Margins(0, 82, 5, 42);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }

}
