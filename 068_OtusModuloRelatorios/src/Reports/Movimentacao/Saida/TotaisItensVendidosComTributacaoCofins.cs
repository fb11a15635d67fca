/*
 * Lays out a landscape A4 report, bound to a DTO type, that prints one row per emission month and
 * COFINS CST pair. Rows are grouped by month and then by CST text, both ascending, and each group
 * header sums Total within its group. The detail band has zero height, so only these header rows
 * and the report title print.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public class TotaisItensVendidosComTributacaoCofins : XtraReport
    {
        #region Campos

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel4;
        private BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private FormattingRule seriais;
        private FormattingRule grades;
        private FormattingRule gradeSeriais;
        private FormattingRule lotes;
        private FormattingRule loteSeriais;
        private FormattingRule loteGrades;
        private FormattingRule loteGradeSeriais;
        private FormattingRule componentes;
        private FormattingRule abastecimentos;
        private XRLabel xrLabel63;
        private XRLabel xrLabel1;
        private XRLabel xrLabel16;
        private ReportHeaderBand ReportHeader;

        #endregion

        #region Construtores

        public TotaisItensVendidosComTributacaoCofins()
        {
            InitializeComponent();
        }

        #endregion

        #region Métodos protegidos

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Inicialização

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi. The three group-header labels are 655 +
        /// 1889.375 + 350.62 ≈ 2895 wide, the same width as the title label, so the columns line up
        /// under the title.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRGroupSortingSummary xrGroupSortingSummary1 = new XRGroupSortingSummary();
            this.Detail = new DetailBand();
            this.xrLabel63 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel16 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.bindingSource1 = new BindingSource(this.components);
            this.seriais = new FormattingRule();
            this.gradeSeriais = new FormattingRule();
            this.grades = new FormattingRule();
            this.loteSeriais = new FormattingRule();
            this.loteGradeSeriais = new FormattingRule();
            this.loteGrades = new FormattingRule();
            this.lotes = new FormattingRule();
            this.componentes = new FormattingRule();
            this.abastecimentos = new FormattingRule();
            this.ReportHeader = new ReportHeaderBand();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel63
            // 
            this.xrLabel63.BorderColor = Color.Black;
            this.xrLabel63.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel63.Borders = BorderSide.Bottom;
            this.xrLabel63.BorderWidth = 1F;
            this.xrLabel63.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CstCofinsToText")});
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(655F, 0F);
            this.xrLabel63.Multiline = true;
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new SizeF(1889.375F,  58.41999F);
            this.xrLabel63.StylePriority.UseBorderColor = false;
            this.xrLabel63.StylePriority.UseBorderDashStyle = false;
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseBorderWidth = false;
            this.xrLabel63.WordWrap = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderColor = Color.Black;
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel4.Borders = BorderSide.Bottom;
            this.xrLabel4.BorderWidth = 1F;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2544.375F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(350.6248F, 58.42F);
            this.xrLabel4.StylePriority.UseBorderColor = false;
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseBorderWidth = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel4.Summary = xrSummary1;
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            this.xrLabel4.WordWrap = false;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel63,
            this.xrLabel4});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("MesEmissao", XRColumnSortOrder.Ascending),
            new GroupField("CstCofinsToText", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 58.42F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            xrGroupSortingSummary1.FieldName = "DataHora";
            this.GroupHeader1.SortingSummary = xrGroupSortingSummary1;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel16.Borders = BorderSide.Bottom;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI Semibold", 12F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(2895F, 58.42F);
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "TOTAL POR CST DE COFINS";
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderColor = Color.Black;
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel1.Borders = BorderSide.Bottom;
            this.xrLabel1.BorderWidth = 1F;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "MesEmissao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(2.018611E-05F, 0F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(655F, 58.42F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseBorderWidth = false;
            this.xrLabel1.WordWrap = false;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoTributacaoPisCofinsDto);
            // 
            // seriais
            // 
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.seriais.Name = "seriais";
            // 
            // gradeSeriais
            // 
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            // 
            // grades
            // 
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.grades.Name = "grades";
            // 
            // loteSeriais
            // 
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            // 
            // loteGradeSeriais
            // 
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            // 
            // loteGrades
            // 
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            // 
            // lotes
            // 
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.lotes.Name = "lotes";
            // 
            // componentes
            // 
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.componentes.Name = "componentes";
            // 
            // abastecimentos
            // 
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel16});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 58.42F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // TotaisItensVendidosComTributacaoCofins
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1, this.ReportHeader});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.seriais,
            this.grades,
            this.gradeSeriais,
            this.lotes,
            this.loteSeriais,
            this.loteGrades,
            this.loteGradeSeriais,
            this.componentes,
            this.abastecimentos});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(50, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
