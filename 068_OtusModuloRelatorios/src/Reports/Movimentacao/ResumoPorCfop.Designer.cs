// ReSharper disable once CheckNamespace
namespace Otus.Modulo.Relatorios.Reports.Movimentacao
{
    partial class ResumoPorCfop
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRPivotGrid xrPivotGrid1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldNumero1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldTipo1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldCfop1;
        private DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldTotal1;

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
            this.xrPivotGrid1 = new DevExpress.XtraReports.UI.XRPivotGrid();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.fieldNumero1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldTipo1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldCfop1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldTotal1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPivotGrid1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.Detail.HeightF = 158.75F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPivotGrid1
            // 
            this.xrPivotGrid1.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.CustomTotalCell.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.FieldValueGrandTotal.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.FieldValueGrandTotal.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.xrPivotGrid1.Appearance.FieldValueTotal.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.Appearance.TotalCell.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrPivotGrid1.DataSource = this.objectDataSource1;
            this.xrPivotGrid1.Dpi = 254F;
            this.xrPivotGrid1.Fields.AddRange(new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField[] {
            this.fieldNumero1,
            this.fieldTipo1,
            this.fieldCfop1,
            this.fieldTotal1});
            this.xrPivotGrid1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPivotGrid1.Name = "xrPivotGrid1";
            this.xrPivotGrid1.OptionsPrint.FilterSeparatorBarPadding = 3;
            this.xrPivotGrid1.OptionsPrint.PrintColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.xrPivotGrid1.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.xrPivotGrid1.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.xrPivotGrid1.SizeF = new System.Drawing.SizeF(2745F, 158.75F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ItemResumoPorCfopDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // fieldNumero1
            // 
            this.fieldNumero1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldNumero1.AreaIndex = 0;
            this.fieldNumero1.Caption = "Número";
            this.fieldNumero1.FieldName = "Numero";
            this.fieldNumero1.Name = "fieldNumero1";
            this.fieldNumero1.Width = 80;
            // 
            // fieldTipo1
            // 
            this.fieldTipo1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldTipo1.AreaIndex = 1;
            this.fieldTipo1.Caption = "Origem";
            this.fieldTipo1.FieldName = "Tipo";
            this.fieldTipo1.MinWidth = 100;
            this.fieldTipo1.Name = "fieldTipo1";
            this.fieldTipo1.Width = 170;
            // 
            // fieldCfop1
            // 
            this.fieldCfop1.Appearance.Cell.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldCfop1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldCfop1.AreaIndex = 0;
            this.fieldCfop1.CellFormat.FormatString = "{0:n2}";
            this.fieldCfop1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldCfop1.FieldName = "Cfop";
            this.fieldCfop1.GrandTotalCellFormat.FormatString = "{0:n2}";
            this.fieldCfop1.GrandTotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldCfop1.MinWidth = 100;
            this.fieldCfop1.Name = "fieldCfop1";
            this.fieldCfop1.TotalCellFormat.FormatString = "{0:n2}";
            this.fieldCfop1.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldCfop1.TotalValueFormat.FormatString = "{0:n2}";
            this.fieldCfop1.TotalValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldCfop1.ValueFormat.FormatString = "{0:n2}";
            this.fieldCfop1.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // fieldTotal1
            // 
            this.fieldTotal1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldTotal1.AreaIndex = 0;
            this.fieldTotal1.CellFormat.FormatString = "{0:n2}";
            this.fieldTotal1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldTotal1.EmptyCellText = "0,00";
            this.fieldTotal1.EmptyValueText = "0,00";
            this.fieldTotal1.FieldName = "Total";
            this.fieldTotal1.GrandTotalCellFormat.FormatString = "{0:n2}";
            this.fieldTotal1.GrandTotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldTotal1.MinWidth = 100;
            this.fieldTotal1.Name = "fieldTotal1";
            this.fieldTotal1.TotalCellFormat.FormatString = "{0:n2}";
            this.fieldTotal1.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldTotal1.TotalValueFormat.FormatString = "{0:n2}";
            this.fieldTotal1.TotalValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldTotal1.ValueFormat.FormatString = "{0:n2}";
            this.fieldTotal1.ValueFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 1F;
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
            // ResumoPorCfop
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 1, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
