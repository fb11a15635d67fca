namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    partial class ListaPrecosProdutoServicoConsolidado
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.grid = new DevExpress.XtraReports.UI.XRPivotGrid();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.fieldCodigoInterno1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldCodigoBarras1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldDescricao1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldEmpresa1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldPrecoCusto1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldPrecoVenda1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.grid});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 198.4375F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // grid
            // 
            this.grid.Appearance.Cell.BackColor = System.Drawing.Color.Transparent;
            this.grid.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.grid.Appearance.Cell.WordWrap = true;
            this.grid.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.grid.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.grid.Appearance.FieldHeader.WordWrap = true;
            this.grid.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.grid.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.grid.Appearance.FieldValue.Trimming = System.Drawing.StringTrimming.Word;
            this.grid.Appearance.FieldValue.WordWrap = true;
            this.grid.Appearance.FieldValueGrandTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.grid.Appearance.FieldValueGrandTotal.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.grid.Appearance.Lines.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.grid.Appearance.Lines.WordWrap = true;
            this.grid.DataSource = this.objectDataSource1;
            this.grid.Dpi = 254F;
            this.grid.Fields.AddRange(new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField[] {
            this.fieldCodigoInterno1,
            this.fieldCodigoBarras1,
            this.fieldDescricao1,
            this.fieldEmpresa1,
            this.fieldPrecoCusto1,
            this.fieldPrecoVenda1});
            this.grid.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.grid.Name = "grid";
            this.grid.OptionsPrint.FilterSeparatorBarPadding = 3;
            this.grid.OptionsPrint.PrintColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.grid.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.grid.OptionsPrint.PrintHeadersOnEveryPage = true;
            this.grid.OptionsView.ShowColumnGrandTotalHeader = false;
            this.grid.OptionsView.ShowColumnGrandTotals = false;
            this.grid.OptionsView.ShowColumnTotals = false;
            this.grid.OptionsView.ShowRowGrandTotalHeader = false;
            this.grid.OptionsView.ShowRowGrandTotals = false;
            this.grid.OptionsView.ShowRowTotals = false;
            this.grid.SizeF = new System.Drawing.SizeF(2700F, 198.4375F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoPrecoEmpresaDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // fieldCodigoInterno1
            // 
            this.fieldCodigoInterno1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldCodigoInterno1.AreaIndex = 0;
            this.fieldCodigoInterno1.Caption = "Código interno";
            this.fieldCodigoInterno1.FieldName = "CodigoInterno";
            this.fieldCodigoInterno1.Name = "fieldCodigoInterno1";
            this.fieldCodigoInterno1.SortMode = DevExpress.XtraPivotGrid.PivotSortMode.Custom;
            // 
            // fieldCodigoBarras1
            // 
            this.fieldCodigoBarras1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldCodigoBarras1.AreaIndex = 1;
            this.fieldCodigoBarras1.Caption = "Barras";
            this.fieldCodigoBarras1.FieldName = "CodigoBarras";
            this.fieldCodigoBarras1.Name = "fieldCodigoBarras1";
            // 
            // fieldDescricao1
            // 
            this.fieldDescricao1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDescricao1.AreaIndex = 2;
            this.fieldDescricao1.Caption = "Descrição";
            this.fieldDescricao1.FieldName = "Descricao";
            this.fieldDescricao1.Name = "fieldDescricao1";
            this.fieldDescricao1.Width = 300;
            // 
            // fieldEmpresa1
            // 
            this.fieldEmpresa1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldEmpresa1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldEmpresa1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldEmpresa1.AreaIndex = 0;
            this.fieldEmpresa1.FieldName = "Empresa";
            this.fieldEmpresa1.Name = "fieldEmpresa1";
            // 
            // fieldPrecoCusto1
            // 
            this.fieldPrecoCusto1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldPrecoCusto1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldPrecoCusto1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldPrecoCusto1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPrecoCusto1.AreaIndex = 0;
            this.fieldPrecoCusto1.Caption = "Custo";
            this.fieldPrecoCusto1.FieldName = "PrecoCusto";
            this.fieldPrecoCusto1.Name = "fieldPrecoCusto1";
            // 
            // fieldPrecoVenda1
            // 
            this.fieldPrecoVenda1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldPrecoVenda1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldPrecoVenda1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldPrecoVenda1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPrecoVenda1.AreaIndex = 1;
            this.fieldPrecoVenda1.Caption = "Venda";
            this.fieldPrecoVenda1.FieldName = "PrecoVenda";
            this.fieldPrecoVenda1.Name = "fieldPrecoVenda1";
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
            // ListaPrecosProdutoServicoConsolidado
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2700;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private global::DevExpress.XtraReports.UI.XRPivotGrid grid;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldCodigoInterno1;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldCodigoBarras1;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldDescricao1;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldEmpresa1;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldPrecoCusto1;
        private global::DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldPrecoVenda1;

    }
}
