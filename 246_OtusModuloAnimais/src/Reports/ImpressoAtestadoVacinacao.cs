/*
 * Builds a printable A4 vaccination certificate for one animal with DevExpress reports. The
 * constructor stores the form DTO and the animal DTO, then lays out the bands; Processar must be
 * called afterwards to fill and render the report. The form DTO becomes the single data row that
 * drives the bound labels: vaccination text, revaccination text, and the vet's name and
 * registration number. Owner, pet and custom-field labels are written directly from the animal
 * DTO. Issuer details come from the logged-in company in DadosSistema. Detail levels 0 to 3 print
 * owner, pet, custom fields, then the certification block, whose signature footer is pinned to the
 * page bottom.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace Otus.Modulo.Animais.Reports
{
    public class ImpressoAtestadoVacinacao : Relatorio
    {
        /// <summary>
        /// May be null; every fill step guards it with null-conditionals, so a missing animal
        /// leaves the owner and pet labels blank.
        /// </summary>
        private readonly AnimalDto _animalDto;
        private readonly ImpressoAtestadoDto _impresso;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel39;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.BindingSource bindingSource2;
        private XRLabel xrLabel14;
        private XRLabel racaAnimal;
        private XRLabel xrLabel12;
        private XRLabel nomeAnimal;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel documentoProprietario;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel nomeProprietario;
        private XRLabel xrLabel1;
        private XRPictureBox logotipoEmitente;
        private XRLabel microchipAnimal;
        private XRLabel xrLabel27;
        private XRLabel sexoAnimal;
        private XRLabel xrLabel25;
        private XRLabel nascimentoAnimal;
        private XRLabel xrLabel23;
        private XRLabel especieAnimal;
        private XRLabel telefoneProprietario;
        private XRLabel xrLabel28;
        private XRLabel enderecoProprietario;
        private XRLabel xrLabel31;
        private XRLabel xrLabel17;
        private PageFooterBand PageFooter;
        private XRCrossBandLine xrCrossBandLine3;
        private XRCrossBandLine xrCrossBandLine1;
        private XRLabel municipioDataHora;
        private XRLabel xrLabel7;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private DetailReportBand DetailReport3;
        private DetailBand Detail4;
        private DetailReportBand detailCampoPersonalizado;
        private DetailBand Detail5;
        private XRRichText xrRichText24;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel48;
        private XRLabel fantasia;
        private XRLabel cnpjCpfEmitente;
        private XRLabel telefone;
        private XRLabel razaoSocial;
        private ReportFooterBand ReportFooter;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRLabel xrLabel36;
        
        public ImpressoAtestadoVacinacao(ImpressoAtestadoDto impresso, AnimalDto animal)
        {
            _impresso = impresso;
            _animalDto = animal;
            InitializeComponent();
        }

        public override string Descricao => "Termo atestado de vacinação";
        public override bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Order matters. DataSource replaces the bindingSource1 set at design time before the
        /// labels are filled, and CreateDocument runs last because it renders whatever state the
        /// controls hold at that moment.
        /// </summary>
        public override XtraReport Processar()
        {
            var emitente = DadosSistema.EmpresaLogada;
            // Prefix for the issuer document: "Cpf:" when IsCpf is true, otherwise "Cnpj:".
            var cpfcnpj = emitente.IsCpf ? "Cpf:" : "Cnpj:";

            DataSource = new List<ImpressoAtestadoDto>() { _impresso };
            ExibirLogotipo();
            PreencherProprietario();
            PreencherAnimal();
            
            razaoSocial.Text = emitente.Nome;
            fantasia.Text = emitente.Fantasia;
            telefone.Text = $"Telefone: {emitente.Telefone}";
            cnpjCpfEmitente.Text = $"{cpfcnpj} {emitente.CpfCnpjFormatado}";
            // Produces "City-UF, date" using the same long-short date format as the birth date.
            // Expects emitente.Municipio and its Uf to be set.
            municipioDataHora.Text = $"{emitente.Municipio.Nome}-{emitente.Municipio.Uf.Sigla}, {HelperDate.FormatarData(_impresso.DataInclusao, FormatoData.Data_Extenso_Curto)}";
            ShowPrintMarginsWarning = false;
            
            CreateDocument();
            return this;
        }

        public void PreencherProprietario()
        {
            // The null-conditional chain also skips the ToStringOrEmpty call. If the animal or its
            // owner is null, the label gets null rather than an empty string.
            nomeProprietario.Text = _animalDto?.Proprietario?.Nome.ToStringOrEmpty();
            documentoProprietario.Text = _animalDto?.Proprietario?.CpfCnpjFormatado.ToStringOrEmpty();
            // The phone number is read from the animal DTO, not from its Proprietario.
            telefoneProprietario.Text = _animalDto?.Telefone.ToStringOrEmpty();
            enderecoProprietario.Text = _animalDto?.Proprietario?.EnderecoPrincipal?.ToText.ToStringOrEmpty();
        }
        private void PreencherAnimal()
        {
            nomeAnimal.Text = _animalDto?.Nome;
            // The date is formatted only when an animal exists; otherwise the label text is null.
            nascimentoAnimal.Text = _animalDto == null ? null : HelperDate.FormatarData(_animalDto.DataNascimento, FormatoData.Data_Extenso_Curto);
            especieAnimal.Text = _animalDto?.EspecieAnimal?.Descricao.ToStringOrEmpty();
            racaAnimal.Text = _animalDto?.RacaAnimal?.Descricao.ToStringOrEmpty();
            microchipAnimal.Text = _animalDto?.Microchip.ToStringOrEmpty();
            sexoAnimal.Text = _animalDto == null ? null : HelperEnum.RetornarDescricao(_animalDto.Sexo);

            // Shows the "OUTRAS INFORMAÇÕES" band only if at least one field has ExibirImpressao
            // set. The "== true" comparison turns a null chain into false.
            detailCampoPersonalizado.Visible = _animalDto?.Personalizado?.Campos.Any(x => x.ExibirImpressao) == true;
            // Prints each visible field's ToText on its own line. A null chain falls back to an
            // empty list, which joins to an empty string.
            xrRichText24.Text = string.Join("\n", _animalDto?.Personalizado?.Campos?.Where(x => x.ExibirImpressao).Select(x => x.ToText) ?? new List<string>());
        }
        private void ExibirLogotipo()
        {
            var cpfcnpj = DadosSistema.EmpresaLogada.CpfCnpj;
            // The logo is loaded only when the stored bytes are non-null and non-empty; they are
            // decompressed before being converted to an image.
            if (DadosSistema.EmpresaLogada.Imagem.IsNotNull() && DadosSistema.EmpresaLogada.Imagem.Length > 0 && DadosSistema.EmpresaLogada.CpfCnpj.Equals(cpfcnpj))
                logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();

            // The header shows either the logo or the four text lines (name, trade name, document,
            // phone), never both.
            fantasia.Visible = logotipoEmitente.Image.IsNull();
            cnpjCpfEmitente.Visible = logotipoEmitente.Image.IsNull();
            telefone.Visible = logotipoEmitente.Image.IsNull();
            razaoSocial.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        /// <summary>
        /// Disposes the designer container, which owns both binding sources, before the base
        /// report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Coordinates are in tenths of a millimetre at 254 dpi. The A4 page is therefore 2100 by
        /// 2970, and margins of 50/50/46/44 leave a printable width of 2000, which is why
        /// full-width labels sit near 1993 to 1996.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ImpressoAtestadoVacinacao));
            Detail = new DetailBand();
            enderecoProprietario = new XRLabel();
            xrLabel31 = new XRLabel();
            telefoneProprietario = new XRLabel();
            xrLabel28 = new XRLabel();
            documentoProprietario = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            nomeProprietario = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            microchipAnimal = new XRLabel();
            xrLabel27 = new XRLabel();
            sexoAnimal = new XRLabel();
            xrLabel25 = new XRLabel();
            nascimentoAnimal = new XRLabel();
            xrLabel23 = new XRLabel();
            especieAnimal = new XRLabel();
            xrLabel14 = new XRLabel();
            racaAnimal = new XRLabel();
            xrLabel12 = new XRLabel();
            nomeAnimal = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel7 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            razaoSocial = new XRLabel();
            cnpjCpfEmitente = new XRLabel();
            telefone = new XRLabel();
            fantasia = new XRLabel();
            xrLabel39 = new XRLabel();
            logotipoEmitente = new XRPictureBox();
            xrLabel1 = new XRLabel();
            bindingSource2 = new System.Windows.Forms.BindingSource(components);
            PageFooter = new PageFooterBand();
            municipioDataHora = new XRLabel();
            xrCrossBandLine3 = new XRCrossBandLine();
            xrCrossBandLine1 = new XRCrossBandLine();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            ReportFooter = new ReportFooterBand();
            xrTable3 = new XRTable();
            xrTableRow3 = new XRTableRow();
            xrTableCell12 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrLabel36 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            DetailReport3 = new DetailReportBand();
            Detail4 = new DetailBand();
            detailCampoPersonalizado = new DetailReportBand();
            Detail5 = new DetailBand();
            xrRichText24 = new XRRichText();
            ReportHeader = new ReportHeaderBand();
            xrLabel48 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText24).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Expanded = false;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // enderecoProprietario
            // 
            enderecoProprietario.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            enderecoProprietario.Borders = DevExpress.XtraPrinting.BorderSide.None;
            enderecoProprietario.Dpi = 254F;
            enderecoProprietario.Font = new System.Drawing.Font("Segoe UI", 9F);
            enderecoProprietario.LocationFloat = new DevExpress.Utils.PointFloat(167.0427F, 159.3853F);
            enderecoProprietario.Name = "enderecoProprietario";
            enderecoProprietario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            enderecoProprietario.SizeF = new System.Drawing.SizeF(1829.494F, 55.77425F);
            enderecoProprietario.StylePriority.UseBorderDashStyle = false;
            enderecoProprietario.StylePriority.UseBorders = false;
            enderecoProprietario.StylePriority.UseFont = false;
            // 
            // xrLabel31
            // 
            xrLabel31.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(3.873209F, 159.3854F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(163.1695F, 55.77426F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.Text = "Endereço:";
            // 
            // telefoneProprietario
            // 
            telefoneProprietario.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            telefoneProprietario.Borders = DevExpress.XtraPrinting.BorderSide.None;
            telefoneProprietario.Dpi = 254F;
            telefoneProprietario.Font = new System.Drawing.Font("Segoe UI", 9F);
            telefoneProprietario.LocationFloat = new DevExpress.Utils.PointFloat(167.0427F, 103.611F);
            telefoneProprietario.Name = "telefoneProprietario";
            telefoneProprietario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            telefoneProprietario.SizeF = new System.Drawing.SizeF(1828.494F, 55.77425F);
            telefoneProprietario.StylePriority.UseBorderDashStyle = false;
            telefoneProprietario.StylePriority.UseBorders = false;
            telefoneProprietario.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            xrLabel28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(3.463007F, 103.6109F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(163.5797F, 55.77444F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.Text = "Telefone:";
            // 
            // documentoProprietario
            // 
            documentoProprietario.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            documentoProprietario.Borders = DevExpress.XtraPrinting.BorderSide.None;
            documentoProprietario.Dpi = 254F;
            documentoProprietario.Font = new System.Drawing.Font("Segoe UI", 9F);
            documentoProprietario.LocationFloat = new DevExpress.Utils.PointFloat(1594.036F, 47.83671F);
            documentoProprietario.Name = "documentoProprietario";
            documentoProprietario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            documentoProprietario.SizeF = new System.Drawing.SizeF(402.9637F, 55.77425F);
            documentoProprietario.StylePriority.UseBorderDashStyle = false;
            documentoProprietario.StylePriority.UseBorders = false;
            documentoProprietario.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1391.328F, 47.83671F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(202.7078F, 55.77425F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Documento:";
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = System.Drawing.Color.Transparent;
            xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(3.463003F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(1992.537F, 47.83667F);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "PROPRIETÁRIO";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(3.463007F, 47.83679F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(163.5797F, 55.77417F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.Text = "Nome:";
            // 
            // nomeProprietario
            // 
            nomeProprietario.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            nomeProprietario.Borders = DevExpress.XtraPrinting.BorderSide.None;
            nomeProprietario.Dpi = 254F;
            nomeProprietario.Font = new System.Drawing.Font("Segoe UI", 9F);
            nomeProprietario.LocationFloat = new DevExpress.Utils.PointFloat(167.0427F, 47.83671F);
            nomeProprietario.Name = "nomeProprietario";
            nomeProprietario.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            nomeProprietario.SizeF = new System.Drawing.SizeF(1224.285F, 55.77425F);
            nomeProprietario.StylePriority.UseBorderDashStyle = false;
            nomeProprietario.StylePriority.UseBorders = false;
            nomeProprietario.StylePriority.UseFont = false;
            // 
            // xrLabel18
            // 
            xrLabel18.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 701.5641F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 10, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(1949F, 55.77417F);
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Revacinar em:";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(3.462646F, 0F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(29, 5, 0, 10, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(1993.537F, 74.29503F);
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Atesto que o animal descrito acima foi vacinado contra as seguintes doenças:";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Revacinar")});
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 757.3381F);
            xrLabel17.Multiline = true;
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 21, 21, 21, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(1949F, 599.8762F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // microchipAnimal
            // 
            microchipAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            microchipAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            microchipAnimal.Dpi = 254F;
            microchipAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            microchipAnimal.LocationFloat = new DevExpress.Utils.PointFloat(1706.121F, 106.2564F);
            microchipAnimal.Name = "microchipAnimal";
            microchipAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            microchipAnimal.SizeF = new System.Drawing.SizeF(290.879F, 58.4201F);
            microchipAnimal.StylePriority.UseBorderDashStyle = false;
            microchipAnimal.StylePriority.UseBorders = false;
            microchipAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 106.2563F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(204.5614F, 58.42007F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Microchip:";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // sexoAnimal
            // 
            sexoAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            sexoAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            sexoAnimal.Dpi = 254F;
            sexoAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            sexoAnimal.LocationFloat = new DevExpress.Utils.PointFloat(1706.121F, 164.6767F);
            sexoAnimal.Name = "sexoAnimal";
            sexoAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            sexoAnimal.SizeF = new System.Drawing.SizeF(290.8792F, 58.42007F);
            sexoAnimal.StylePriority.UseBorderDashStyle = false;
            sexoAnimal.StylePriority.UseBorders = false;
            sexoAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel25
            // 
            xrLabel25.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 164.6766F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(204.5616F, 58.42001F);
            xrLabel25.StylePriority.UseBorderDashStyle = false;
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Sexo:";
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // nascimentoAnimal
            // 
            nascimentoAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            nascimentoAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            nascimentoAnimal.Dpi = 254F;
            nascimentoAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            nascimentoAnimal.LocationFloat = new DevExpress.Utils.PointFloat(1706.121F, 49.83629F);
            nascimentoAnimal.Name = "nascimentoAnimal";
            nascimentoAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            nascimentoAnimal.SizeF = new System.Drawing.SizeF(290.879F, 56.42014F);
            nascimentoAnimal.StylePriority.UseBorderDashStyle = false;
            nascimentoAnimal.StylePriority.UseBorders = false;
            nascimentoAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel23
            // 
            xrLabel23.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1501.559F, 48.83624F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(204.5623F, 57.42004F);
            xrLabel23.StylePriority.UseBorderDashStyle = false;
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Nascimento:";
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // especieAnimal
            // 
            especieAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            especieAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            especieAnimal.Dpi = 254F;
            especieAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            especieAnimal.LocationFloat = new DevExpress.Utils.PointFloat(140.3737F, 106.2565F);
            especieAnimal.Name = "especieAnimal";
            especieAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            especieAnimal.SizeF = new System.Drawing.SizeF(1361.185F, 58.42007F);
            especieAnimal.StylePriority.UseBorderDashStyle = false;
            especieAnimal.StylePriority.UseBorders = false;
            especieAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            xrLabel14.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(3.463027F, 106.2566F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(136.9106F, 58.42004F);
            xrLabel14.StylePriority.UseBorderDashStyle = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.Text = "Espécie:";
            // 
            // racaAnimal
            // 
            racaAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            racaAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            racaAnimal.Dpi = 254F;
            racaAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            racaAnimal.LocationFloat = new DevExpress.Utils.PointFloat(140.3737F, 164.6766F);
            racaAnimal.Name = "racaAnimal";
            racaAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            racaAnimal.SizeF = new System.Drawing.SizeF(1361.185F, 58.42001F);
            racaAnimal.StylePriority.UseBorderDashStyle = false;
            racaAnimal.StylePriority.UseBorders = false;
            racaAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel12
            // 
            xrLabel12.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(3.463027F, 164.6768F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(136.9106F, 58.41971F);
            xrLabel12.StylePriority.UseBorderDashStyle = false;
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.Text = "Raça:";
            // 
            // nomeAnimal
            // 
            nomeAnimal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            nomeAnimal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            nomeAnimal.Dpi = 254F;
            nomeAnimal.Font = new System.Drawing.Font("Segoe UI", 9F);
            nomeAnimal.LocationFloat = new DevExpress.Utils.PointFloat(140.3737F, 47.83663F);
            nomeAnimal.Name = "nomeAnimal";
            nomeAnimal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            nomeAnimal.SizeF = new System.Drawing.SizeF(1361.185F, 58.42004F);
            nomeAnimal.StylePriority.UseBorderDashStyle = false;
            nomeAnimal.StylePriority.UseBorders = false;
            nomeAnimal.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(3.872826F, 47.83663F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(136.5008F, 58.42007F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.Text = "Nome:";
            // 
            // xrLabel9
            // 
            xrLabel9.BackColor = System.Drawing.Color.Transparent;
            xrLabel9.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3.463007F, 0F);
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(1993.537F, 47.83656F);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "PET";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AtestoAnimalVacinado")});
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 10F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 74.29503F);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(21, 21, 20, 21, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(1949F, 599.8763F);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 46F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 44F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] {
            razaoSocial,
            cnpjCpfEmitente,
            telefone,
            fantasia,
            xrLabel39,
            logotipoEmitente,
            xrLabel1});
            GroupHeader1.Dpi = 254F;
            GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            GroupHeader1.HeightF = 401.9214F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.StylePriority.UseFont = false;
            // 
            // razaoSocial
            // 
            razaoSocial.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            razaoSocial.Borders = DevExpress.XtraPrinting.BorderSide.None;
            razaoSocial.Dpi = 254F;
            razaoSocial.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            razaoSocial.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13.36426F);
            razaoSocial.Name = "razaoSocial";
            razaoSocial.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            razaoSocial.SizeF = new System.Drawing.SizeF(1996.127F, 43.96909F);
            razaoSocial.StylePriority.UseBorderDashStyle = false;
            razaoSocial.StylePriority.UseBorders = false;
            razaoSocial.StylePriority.UseFont = false;
            razaoSocial.StylePriority.UsePadding = false;
            razaoSocial.StylePriority.UseTextAlignment = false;
            razaoSocial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // cnpjCpfEmitente
            // 
            cnpjCpfEmitente.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            cnpjCpfEmitente.Borders = DevExpress.XtraPrinting.BorderSide.None;
            cnpjCpfEmitente.Dpi = 254F;
            cnpjCpfEmitente.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            cnpjCpfEmitente.LocationFloat = new DevExpress.Utils.PointFloat(3.872826F, 101.3024F);
            cnpjCpfEmitente.Name = "cnpjCpfEmitente";
            cnpjCpfEmitente.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 11, 0, 0, 254F);
            cnpjCpfEmitente.SizeF = new System.Drawing.SizeF(1992.074F, 43.96909F);
            cnpjCpfEmitente.StylePriority.UseBorderDashStyle = false;
            cnpjCpfEmitente.StylePriority.UseBorders = false;
            cnpjCpfEmitente.StylePriority.UseFont = false;
            cnpjCpfEmitente.StylePriority.UsePadding = false;
            cnpjCpfEmitente.StylePriority.UseTextAlignment = false;
            cnpjCpfEmitente.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // telefone
            // 
            telefone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            telefone.Borders = DevExpress.XtraPrinting.BorderSide.None;
            telefone.Dpi = 254F;
            telefone.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            telefone.LocationFloat = new DevExpress.Utils.PointFloat(3.463003F, 145.2715F);
            telefone.Name = "telefone";
            telefone.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 11, 0, 0, 254F);
            telefone.SizeF = new System.Drawing.SizeF(1992.073F, 43.96909F);
            telefone.StylePriority.UseBorderDashStyle = false;
            telefone.StylePriority.UseBorders = false;
            telefone.StylePriority.UseFont = false;
            telefone.StylePriority.UsePadding = false;
            telefone.StylePriority.UseTextAlignment = false;
            telefone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // fantasia
            // 
            fantasia.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            fantasia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            fantasia.Dpi = 254F;
            fantasia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            fantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 57.33335F);
            fantasia.Name = "fantasia";
            fantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            fantasia.SizeF = new System.Drawing.SizeF(1996.127F, 43.96909F);
            fantasia.StylePriority.UseBorderDashStyle = false;
            fantasia.StylePriority.UseBorders = false;
            fantasia.StylePriority.UseFont = false;
            fantasia.StylePriority.UsePadding = false;
            fantasia.StylePriority.UseTextAlignment = false;
            fantasia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(3.463018F, 280.4839F);
            xrLabel39.Multiline = true;
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(1993.537F, 121.4375F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "ATESTADO DE VACINAÇÃO";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(550F, 10.36866F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new System.Drawing.SizeF(900F, 260F);
            logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Times New Roman", 6F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.4630142F, 0F);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(1996.537F, 280.4839F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {
            municipioDataHora});
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 114F;
            PageFooter.Name = "PageFooter";
            // 
            // municipioDataHora
            // 
            municipioDataHora.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            municipioDataHora.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            municipioDataHora.Dpi = 254F;
            municipioDataHora.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            municipioDataHora.LocationFloat = new DevExpress.Utils.PointFloat(3.463036F, 0F);
            municipioDataHora.Name = "municipioDataHora";
            municipioDataHora.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 20, 254F);
            municipioDataHora.SizeF = new System.Drawing.SizeF(1993.537F, 113.9824F);
            municipioDataHora.StylePriority.UseBorderDashStyle = false;
            municipioDataHora.StylePriority.UseBorders = false;
            municipioDataHora.StylePriority.UseFont = false;
            municipioDataHora.StylePriority.UsePadding = false;
            municipioDataHora.StylePriority.UseTextAlignment = false;
            municipioDataHora.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrCrossBandLine3
            // 
            xrCrossBandLine3.Dpi = 254F;
            xrCrossBandLine3.EndBand = PageFooter;
            xrCrossBandLine3.EndPointFloat = new DevExpress.Utils.PointFloat(1997F, 112.8068F);
            xrCrossBandLine3.LocationFloat = new DevExpress.Utils.PointFloat(1997F, 0F);
            xrCrossBandLine3.Name = "xrCrossBandLine3";
            xrCrossBandLine3.StartBand = GroupHeader1;
            xrCrossBandLine3.StartPointFloat = new DevExpress.Utils.PointFloat(1997F, 0F);
            xrCrossBandLine3.WidthF = 3.000122F;
            // 
            // xrCrossBandLine1
            // 
            xrCrossBandLine1.Dpi = 254F;
            xrCrossBandLine1.EndBand = PageFooter;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0.4630233F, 112.0536F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0.4630233F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = GroupHeader1;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0.4630233F, 0F);
            xrCrossBandLine1.WidthF = 3.000004F;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ImpressoAtestadoDto);
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] {
            Detail1,
            ReportFooter});
            DetailReport.Dpi = 254F;
            DetailReport.Expanded = false;
            DetailReport.Level = 3;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] {
            xrLabel17,
            xrLabel7,
            xrLabel16,
            xrLabel18});
            Detail1.Dpi = 254F;
            Detail1.HeightF = 1357.214F;
            Detail1.Name = "Detail1";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
            xrTable3,
            xrLabel36});
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 240.7708F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.PrintAtBottom = true;
            // 
            // xrTable3
            // 
            xrTable3.Dpi = 254F;
            xrTable3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(670.2179F, 101.9705F);
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] {
            xrTableRow3,
            xrTableRow1});
            xrTable3.SizeF = new System.Drawing.SizeF(689.8554F, 97.89587F);
            xrTable3.StylePriority.UseFont = false;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new XRTableCell[] {
            xrTableCell12,
            xrTableCell13});
            xrTableRow3.Dpi = 254F;
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Weight = 1D;
            // 
            // xrTableCell12
            // 
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell12.Dpi = 254F;
            xrTableCell12.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UsePadding = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            xrTableCell12.Text = "Responsável:";
            xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell12.Weight = 0.42997171774478476D;
            // 
            // xrTableCell13
            // 
            xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Veterinario.Nome", "{0:n2}")});
            xrTableCell13.Dpi = 254F;
            xrTableCell13.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrTableCell13.StylePriority.UseBorders = false;
            xrTableCell13.StylePriority.UseFont = false;
            xrTableCell13.StylePriority.UsePadding = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell13.Weight = 0.5004534050370071D;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] {
            xrTableCell1,
            xrTableCell2});
            xrTableRow1.Dpi = 254F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableCell1.Dpi = 254F;
            xrTableCell1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "CRMV:";
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCell1.Weight = 0.42997171774478476D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableCell2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Veterinario.Fisica.Prescritor.Numero")});
            xrTableCell2.Dpi = 254F;
            xrTableCell2.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 5, 0, 0, 254F);
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell2.Weight = 0.5004534050370071D;
            // 
            // xrLabel36
            // 
            xrLabel36.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(555.26F, 43.55031F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new System.Drawing.SizeF(114.9583F, 58.41992F);
            xrLabel36.StylePriority.UseBorderDashStyle = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Ass:";
            xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] {
            Detail3});
            DetailReport2.Dpi = 254F;
            DetailReport2.Expanded = false;
            DetailReport2.Level = 1;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] {
            xrLabel9,
            xrLabel10,
            nomeAnimal,
            xrLabel12,
            racaAnimal,
            xrLabel14,
            especieAnimal,
            xrLabel23,
            nascimentoAnimal,
            xrLabel25,
            sexoAnimal,
            xrLabel27,
            microchipAnimal});
            Detail3.Dpi = 254F;
            Detail3.HeightF = 223.0968F;
            Detail3.Name = "Detail3";
            // 
            // DetailReport3
            // 
            DetailReport3.Bands.AddRange(new Band[] {
            Detail4});
            DetailReport3.Dpi = 254F;
            DetailReport3.Expanded = false;
            DetailReport3.Level = 0;
            DetailReport3.Name = "DetailReport3";
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] {
            xrLabel4,
            xrLabel3,
            nomeProprietario,
            xrLabel5,
            documentoProprietario,
            xrLabel28,
            telefoneProprietario,
            xrLabel31,
            enderecoProprietario});
            Detail4.Dpi = 254F;
            Detail4.HeightF = 215.1596F;
            Detail4.Name = "Detail4";
            // 
            // detailCampoPersonalizado
            // 
            detailCampoPersonalizado.Bands.AddRange(new Band[] {
            Detail5,
            ReportHeader});
            detailCampoPersonalizado.Dpi = 254F;
            detailCampoPersonalizado.Expanded = false;
            detailCampoPersonalizado.Level = 2;
            detailCampoPersonalizado.Name = "detailCampoPersonalizado";
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new XRControl[] {
            xrRichText24});
            Detail5.Dpi = 254F;
            Detail5.HeightF = 53.16655F;
            Detail5.Name = "Detail5";
            // 
            // xrRichText24
            // 
            xrRichText24.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrRichText24.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrRichText24.Dpi = 254F;
            xrRichText24.Font = new System.Drawing.Font("Segoe UI", 9F);
            xrRichText24.LocationFloat = new DevExpress.Utils.PointFloat(3.873209F, 0F);
            xrRichText24.Name = "xrRichText24";
            xrRichText24.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 5, 0, 0, 254F);
            xrRichText24.SerializableRtfString = resources.GetString("xrRichText24.SerializableRtfString");
            xrRichText24.SizeF = new System.Drawing.SizeF(1993.127F, 53.16655F);
            xrRichText24.StylePriority.UseBorderDashStyle = false;
            xrRichText24.StylePriority.UseBorders = false;
            xrRichText24.StylePriority.UseFont = false;
            xrRichText24.StylePriority.UsePadding = false;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
            xrLabel48});
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 47.83655F;
            ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel48
            // 
            xrLabel48.BackColor = System.Drawing.Color.Transparent;
            xrLabel48.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            xrLabel48.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(3.873209F, 0F);
            xrLabel48.Multiline = true;
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(1993.127F, 47.83655F);
            xrLabel48.StylePriority.UseBackColor = false;
            xrLabel48.StylePriority.UseBorderDashStyle = false;
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.Text = "OUTRAS INFORMAÇÕES";
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // ImpressoAtestadoVacinacao
            // 
            Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader1,
            PageFooter,
            DetailReport,
            DetailReport2,
            DetailReport3,
            detailCampoPersonalizado});
            CrossBandControls.AddRange(new XRCrossBandControl[] {
            xrCrossBandLine1,
            xrCrossBandLine3});
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new Margins(50, 50, 46, 44);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource2).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText24).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
