namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    partial class ProdutosServicosTabelaPreco
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.grid = new DevExpress.XtraReports.UI.XRPivotGrid();
            this.fieldCodigoInterno1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldDescricao1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldTabelaPrecoPreco1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.fieldPrecoCusto1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldPrecoVenda1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldTabelaPrecoDescricao1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.grid});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 129.6458F;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // grid
            // 
            this.grid.Appearance.Cell.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.Cell.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.grid.Appearance.Cell.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.CustomTotalCell.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.FieldHeader.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.FieldHeader.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.FieldHeader.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.grid.Appearance.FieldHeader.TextVerticalAlignment = DevExpress.Utils.VertAlignment.Center;
            this.grid.Appearance.FieldHeader.Trimming = System.Drawing.StringTrimming.Character;
            this.grid.Appearance.FieldHeader.WordWrap = true;
            this.grid.Appearance.FieldValue.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.FieldValue.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.grid.Appearance.FieldValue.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.grid.Appearance.FieldValue.TextVerticalAlignment = DevExpress.Utils.VertAlignment.Center;
            this.grid.Appearance.FieldValueGrandTotal.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.FieldValueGrandTotal.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldValueGrandTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.FieldValueGrandTotal.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldValueTotal.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.FieldValueTotal.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.FieldValueTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.FieldValueTotal.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.GrandTotalCell.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.GrandTotalCell.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.GrandTotalCell.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.GrandTotalCell.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.Lines.BackColor = System.Drawing.Color.White;
            this.grid.Appearance.Lines.BorderColor = System.Drawing.Color.Black;
            this.grid.Appearance.Lines.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.Lines.ForeColor = System.Drawing.Color.Black;
            this.grid.Appearance.TotalCell.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.grid.Appearance.TotalCell.ForeColor = System.Drawing.Color.Transparent;
            this.grid.DataSource = this.objectDataSource1;
            this.grid.Dpi = 254F;
            this.grid.Fields.AddRange(new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField[] {
            this.fieldCodigoInterno1,
            this.fieldDescricao1,
            this.fieldPrecoCusto1,
            this.fieldPrecoVenda1,
            this.fieldTabelaPrecoDescricao1,
            this.fieldTabelaPrecoPreco1});
            this.grid.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.grid.Name = "grid";
            this.grid.OptionsPrint.FilterSeparatorBarPadding = 3;
            this.grid.OptionsPrint.PrintColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.grid.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.grid.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.grid.OptionsPrint.PrintHeadersOnEveryPage = true;
            this.grid.OptionsPrint.PrintHorzLines = DevExpress.Utils.DefaultBoolean.True;
            this.grid.OptionsPrint.PrintRowHeaders = DevExpress.Utils.DefaultBoolean.True;
            this.grid.OptionsPrint.PrintVertLines = DevExpress.Utils.DefaultBoolean.True;
            this.grid.OptionsView.ShowColumnGrandTotalHeader = false;
            this.grid.OptionsView.ShowColumnGrandTotals = false;
            this.grid.OptionsView.ShowRowGrandTotalHeader = false;
            this.grid.OptionsView.ShowRowGrandTotals = false;
            this.grid.OptionsView.ShowRowTotals = false;
            this.grid.SizeF = new System.Drawing.SizeF(2745F, 129.6458F);
            // 
            // fieldCodigoInterno1
            // 
            this.fieldCodigoInterno1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.fieldCodigoInterno1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldCodigoInterno1.AreaIndex = 0;
            this.fieldCodigoInterno1.Caption = "Código";
            this.fieldCodigoInterno1.FieldName = "CodigoInterno";
            this.fieldCodigoInterno1.Name = "fieldCodigoInterno1";
            this.fieldCodigoInterno1.SortMode = DevExpress.XtraPivotGrid.PivotSortMode.Custom;
            this.fieldCodigoInterno1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            // 
            // fieldDescricao1
            // 
            this.fieldDescricao1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.fieldDescricao1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDescricao1.AreaIndex = 1;
            this.fieldDescricao1.Caption = "Descrição";
            this.fieldDescricao1.FieldName = "Descricao";
            this.fieldDescricao1.MinWidth = 100;
            this.fieldDescricao1.Name = "fieldDescricao1";
            this.fieldDescricao1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            this.fieldDescricao1.Width = 200;
            // 
            // fieldTabelaPrecoPreco1
            // 
            this.fieldTabelaPrecoPreco1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldTabelaPrecoPreco1.AreaIndex = 0;
            this.fieldTabelaPrecoPreco1.CellFormat.FormatString = "0.00##";
            this.fieldTabelaPrecoPreco1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldTabelaPrecoPreco1.FieldName = "TabelaPrecoPreco";
            this.fieldTabelaPrecoPreco1.Name = "fieldTabelaPrecoPreco1";
            this.fieldTabelaPrecoPreco1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.RelatorioProdutoServicoTabelaPrecoDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // fieldPrecoCusto1
            // 
            this.fieldPrecoCusto1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.fieldPrecoCusto1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldPrecoCusto1.AreaIndex = 2;
            this.fieldPrecoCusto1.Caption = "Custo";
            this.fieldPrecoCusto1.CellFormat.FormatString = "0.00##";
            this.fieldPrecoCusto1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPrecoCusto1.FieldName = "PrecoCusto";
            this.fieldPrecoCusto1.Name = "fieldPrecoCusto1";
            this.fieldPrecoCusto1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            this.fieldPrecoCusto1.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.fieldPrecoCusto1.ValueFormat.FormatString = "0.00##";
            this.fieldPrecoCusto1.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPrecoCusto1.Width = 80;
            // 
            // fieldPrecoVenda1
            // 
            this.fieldPrecoVenda1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.fieldPrecoVenda1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldPrecoVenda1.AreaIndex = 3;
            this.fieldPrecoVenda1.Caption = "Venda";
            this.fieldPrecoVenda1.CellFormat.FormatString = "0.00##";
            this.fieldPrecoVenda1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPrecoVenda1.FieldName = "PrecoVenda";
            this.fieldPrecoVenda1.Name = "fieldPrecoVenda1";
            this.fieldPrecoVenda1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            this.fieldPrecoVenda1.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.fieldPrecoVenda1.ValueFormat.FormatString = "0.00##";
            this.fieldPrecoVenda1.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPrecoVenda1.Width = 80;
            // 
            // fieldTabelaPrecoDescricao1
            // 
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.BackColor = System.Drawing.Color.White;
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.BorderColor = System.Drawing.Color.Black;
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.ForeColor = System.Drawing.Color.Black;
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.TextVerticalAlignment = DevExpress.Utils.VertAlignment.Center;
            this.fieldTabelaPrecoDescricao1.Appearance.FieldValue.WordWrap = true;
            this.fieldTabelaPrecoDescricao1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldTabelaPrecoDescricao1.AreaIndex = 0;
            this.fieldTabelaPrecoDescricao1.FieldName = "TabelaPrecoDescricao";
            this.fieldTabelaPrecoDescricao1.Name = "fieldTabelaPrecoDescricao1";
            this.fieldTabelaPrecoDescricao1.Options.ShowGrandTotal = false;
            this.fieldTabelaPrecoDescricao1.Options.ShowTotals = false;
            this.fieldTabelaPrecoDescricao1.TotalsVisibility = DevExpress.XtraPivotGrid.PivotTotalsVisibility.None;
            this.fieldTabelaPrecoDescricao1.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // ProdutosServicosTabelaPreco
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            this.VerticalContentSplitting = DevExpress.XtraPrinting.VerticalContentSplitting.Smart;
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRPivotGrid grid;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldCodigoInterno1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldDescricao1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldPrecoCusto1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldPrecoVenda1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldTabelaPrecoDescricao1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldTabelaPrecoPreco1;
    }
}
