/*
 * Builds a landscape A4 report that lists the items returned for a
 * notification-of-prescription-"A" query, with a pharmacy header and one table row per item. The
 * constructor creates the filter view models and exposes them through Parametros. ObterRelatorio
 * reads them into a search DTO, calls the SNGPC module service, sorts the returned items on the
 * client and binds the single result object. It then renders the report and returns it. The
 * parameters must hold selections before ObterRelatorio runs, because it reads both combo boxes'
 * ItemSelecionado directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Farmacia
{
    public class RelacaoMensalNotificacaoReceitaA : XtraReport,
        IRelatorioParametrosSemCabecalhoERodape, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Each of these view models is also added to Parametros, so what the user edits there is
        /// what ObterRelatorio reads here.
        /// </summary>
        private readonly ComboBoxViewModel _tipoFiltroDataReceitaComboBox;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly BoleanoViewModel _antimicrobiano;
        private readonly BoleanoViewModel _sujeitoAControleEspecial;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        /// <summary>
        /// Backing field for Favorito, set only through that property's setter.
        /// </summary>
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRLabel TituloRazaoSocial;
        private XRLabel RazaoSocial;
        private XRLabel Cnpj;
        private XRLabel TituloExercicio;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel NLicencaFuncionamento;
        private XRLabel xrLabel3;
        private XRLabel TituloCnpj;
        private XRLabel TituloCodigoDcb;
        private XRLabel DescricaoDcb;
        private XRLabel NomeMedicamento;
        private XRLabel EmpresaFornecedora;
        private XRLabel NumeroNotaFiscal;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel CnpjEmpresa;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell4;
        private ObjectDataSource objectDataSource1;
        private XRLabel Titulo;
        private XRLabel MesAno;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLine xrLine3;
        private XRLine xrLine2;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLine xrLine1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel17;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell8;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel16;

        /// <summary>
        /// Items appear in the order the constructor adds them: date filter type, two dates, a
        /// class title, two class flags, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; } = new List<TipoViewModelBase>();

        public RelacaoMensalNotificacaoReceitaA()
        {
            InitializeComponent();

            // Each enum pair becomes an option whose Codigo is the enum's int value, so
            // ObterRelatorio can cast the selected Codigo straight back to TipoFiltroDataReceita.
            var opcoes = HelperEnum.ObterParDeValores<TipoFiltroDataReceita>().Select(x => new CodigoDescricaoDto
            {
                Codigo = (int)x.Value,
                Descricao = x.Key
            });

            _tipoFiltroDataReceitaComboBox = new ComboBoxViewModel(new ComboBoxDto {Titulo = "Tipo do filtro da data", Opcoes = opcoes}, "");
            _tipoFiltroDataReceitaComboBox.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_tipoFiltroDataReceitaComboBox);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // This title only heads the two flags below; no field keeps it because nothing reads a
            // value from it.
            var tituloClasseTerapeutica = new TituloViewModel(new TipoDto { Titulo = "Classe Terapêutica" });
            Parametros.Add(tituloClasseTerapeutica);

            _antimicrobiano = new BoleanoViewModel(new BoleanoDto() { Titulo = new Antimicrobiano().Descricao }, "");
            Parametros.Add(_antimicrobiano);

            _sujeitoAControleEspecial = new BoleanoViewModel(new BoleanoDto() { Titulo = new SujeitoAControleEspecial().Descricao }, "");
            Parametros.Add(_sujeitoAControleEspecial);

            // Codes 1 to 3 must match the switch cases in ObterRelatorio; any other code leaves
            // the items in the order the service returned.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Descrição do medicamento"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Código CDB"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Descrição CDB"}
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes }, "");

            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Relação mensal de notificação de receita 'A' (RMNRA)";

        public string SubTituloRelatorio => string.Empty;

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Both dates are cut to their Date part, dropping any time of day. NotificacaoReceitaA
            // is fixed to true for this report.
            var pesquisaDto = new PesquisaBalancoAquisicaoMedicamentoDto
            {
                TipoFiltroDataReceita = (TipoFiltroDataReceita)_tipoFiltroDataReceitaComboBox.ComboBox.ItemSelecionado.Codigo,
                DataInicial = _dataInicial.DataHora.Date,
                DataFinal = _dataFinal.DataHora.Date,
                Antimicrobiano = _antimicrobiano.Valor,
                SujeitoAControleEspecial = _sujeitoAControleEspecial.Valor,
                NotificacaoReceitaA = true
            };

            // At least one therapeutic class must be ticked; with both false the exception is
            // thrown before any service call is made.
            if (!pesquisaDto.Antimicrobiano && !pesquisaDto.SujeitoAControleEspecial)
            {
                throw new Exception("Informe a classe terapêutica.");
            }

            var balanco =  await DadosSistema.GetService()
                .Canal<ISngpcModuleService, Task<BalancoVendaMedicamentoLivroDefinitivoDto>>(
                    x => { return x.ObterRelacaoNotificacaoReceita(pesquisaDto); });

            Titulo.Text = TituloRelatorio;
            // Only DataFinal sets the header period, with no zero padding: month 3 of year 2024
            // prints as "3/2024", whatever DataInicial is.
            MesAno.Text = $"{pesquisaDto.DataFinal.Month}/{pesquisaDto.DataFinal.Year}";

            // OrderBy is deferred, so Itens becomes a sorted sequence that is only evaluated when
            // the report enumerates it.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    balanco.Itens = balanco.Itens.OrderBy(x => x.NomeMedicamento);
                    break;
                case 2:
                    balanco.Itens = balanco.Itens.OrderBy(x => x.CodigoDcb);
                    break;
                case 3:
                    balanco.Itens = balanco.Itens.OrderBy(x => x.DescricaoDcb);
                    break;
            }
            
            // Wrapping the one result in a list gives the header bindings (RazaoSocial, Cnpj,
            // Endereco and the others) a single record to read.
            DataSource = new List<BalancoVendaMedicamentoLivroDefinitivoDto> { balanco };
            // Passing false builds the pages without a progress display, before the method returns
            // this.
            CreateDocument(false);

            return this;
        }

        public string DescricaoDetalhada => "Relatório de vendas de medicamentos exigido pela ANVISA.";

        /// <summary>
        /// The setter publishes FavoritouRelatorioEvent on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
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
        /// Designer layout in hundredths of an inch on a 1169 × 827 page. The main Detail band has
        /// height 0, so the item rows come only from DetailReport's table, which is bound to the
        /// Itens paths. GroupHeader1 repeats the column titles on every page, and each title's
        /// width equals its cell weight times 100: TituloCodigoDcb is 84.375 wide for weight
        /// 0.84375, and DescricaoDcb is 120.34 for 1.2034. A column resized in one place must be
        /// resized in the other.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel17 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            CnpjEmpresa = new XRLabel();
            TituloCodigoDcb = new XRLabel();
            DescricaoDcb = new XRLabel();
            NomeMedicamento = new XRLabel();
            EmpresaFornecedora = new XRLabel();
            NumeroNotaFiscal = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            MesAno = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLine3 = new XRLine();
            xrLine2 = new XRLine();
            xrLabel11 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            Titulo = new XRLabel();
            TituloCnpj = new XRLabel();
            TituloRazaoSocial = new XRLabel();
            RazaoSocial = new XRLabel();
            Cnpj = new XRLabel();
            TituloExercicio = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            NLicencaFuncionamento = new XRLabel();
            xrLabel3 = new XRLabel();
            objectDataSource1 = new ObjectDataSource(components);
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Dpi = 100F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel17
            //
            xrLabel17.BackColor = Color.LightGray;
            xrLabel17.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel17.Dpi = 100F;
            xrLabel17.Font = new Font("Segoe UI", 11F);
            xrLabel17.LocationFloat = new PointFloat(835.37F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel17.SizeF = new SizeF(111.8531F, 45.94002F);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Nº da CR do prescritor";
            xrLabel17.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel15
            //
            xrLabel15.BackColor = Color.LightGray;
            xrLabel15.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel15.Dpi = 100F;
            xrLabel15.Font = new Font("Segoe UI", 11F);
            xrLabel15.LocationFloat = new PointFloat(476.6383F, 0F);
            xrLabel15.Multiline = true;
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel15.SizeF = new SizeF(109.9409F, 46.00004F);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Nº da not. de receita \"A\"";
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel14
            //
            xrLabel14.BackColor = Color.LightGray;
            xrLabel14.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel14.Dpi = 100F;
            xrLabel14.Font = new Font("Segoe UI", 11F);
            xrLabel14.LocationFloat = new PointFloat(366.6735F, 0F);
            xrLabel14.Multiline = true;
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new SizeF(109.9648F, 46.00005F);
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Apresentação\r\nConcentração";
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            //
            // CnpjEmpresa
            //
            CnpjEmpresa.BackColor = Color.LightGray;
            CnpjEmpresa.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            CnpjEmpresa.Dpi = 100F;
            CnpjEmpresa.Font = new Font("Segoe UI", 11F);
            CnpjEmpresa.LocationFloat = new PointFloat(947.2231F, 0F);
            CnpjEmpresa.Name = "CnpjEmpresa";
            CnpjEmpresa.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            CnpjEmpresa.SizeF = new SizeF(106.1635F, 45.94002F);
            CnpjEmpresa.StylePriority.UseBackColor = false;
            CnpjEmpresa.StylePriority.UseBorders = false;
            CnpjEmpresa.StylePriority.UseFont = false;
            CnpjEmpresa.StylePriority.UseTextAlignment = false;
            CnpjEmpresa.Text = "Quantidade prescrita";
            CnpjEmpresa.TextAlignment = TextAlignment.TopCenter;
            //
            // TituloCodigoDcb
            //
            TituloCodigoDcb.BackColor = Color.LightGray;
            TituloCodigoDcb.Borders = BorderSide.All;
            TituloCodigoDcb.Dpi = 100F;
            TituloCodigoDcb.Font = new Font("Segoe UI", 11F);
            TituloCodigoDcb.LocationFloat = new PointFloat(0F, 0F);
            TituloCodigoDcb.Multiline = true;
            TituloCodigoDcb.Name = "TituloCodigoDcb";
            TituloCodigoDcb.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            TituloCodigoDcb.SizeF = new SizeF(84.375F, 46.00004F);
            TituloCodigoDcb.StylePriority.UseBackColor = false;
            TituloCodigoDcb.StylePriority.UseBorders = false;
            TituloCodigoDcb.StylePriority.UseFont = false;
            TituloCodigoDcb.StylePriority.UseTextAlignment = false;
            TituloCodigoDcb.Text = "Código \r\nDCB";
            TituloCodigoDcb.TextAlignment = TextAlignment.TopCenter;
            //
            // DescricaoDcb
            //
            DescricaoDcb.BackColor = Color.LightGray;
            DescricaoDcb.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            DescricaoDcb.Dpi = 100F;
            DescricaoDcb.Font = new Font("Segoe UI", 11F);
            DescricaoDcb.LocationFloat = new PointFloat(84.37494F, 0F);
            DescricaoDcb.Multiline = true;
            DescricaoDcb.Name = "DescricaoDcb";
            DescricaoDcb.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            DescricaoDcb.SizeF = new SizeF(120.3361F, 46.00004F);
            DescricaoDcb.StylePriority.UseBackColor = false;
            DescricaoDcb.StylePriority.UseBorders = false;
            DescricaoDcb.StylePriority.UseFont = false;
            DescricaoDcb.StylePriority.UseTextAlignment = false;
            DescricaoDcb.Text = "Descrição \r\nDCB";
            DescricaoDcb.TextAlignment = TextAlignment.TopCenter;
            //
            // NomeMedicamento
            //
            NomeMedicamento.BackColor = Color.LightGray;
            NomeMedicamento.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            NomeMedicamento.Dpi = 100F;
            NomeMedicamento.Font = new Font("Segoe UI", 11F);
            NomeMedicamento.LocationFloat = new PointFloat(204.7112F, 0F);
            NomeMedicamento.Multiline = true;
            NomeMedicamento.Name = "NomeMedicamento";
            NomeMedicamento.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            NomeMedicamento.SizeF = new SizeF(161.9623F, 45.94002F);
            NomeMedicamento.StylePriority.UseBackColor = false;
            NomeMedicamento.StylePriority.UseBorders = false;
            NomeMedicamento.StylePriority.UseFont = false;
            NomeMedicamento.StylePriority.UseTextAlignment = false;
            NomeMedicamento.Text = "Nome \r\nMedicamento";
            NomeMedicamento.TextAlignment = TextAlignment.TopCenter;
            //
            // EmpresaFornecedora
            //
            EmpresaFornecedora.BackColor = Color.LightGray;
            EmpresaFornecedora.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            EmpresaFornecedora.Dpi = 100F;
            EmpresaFornecedora.Font = new Font("Segoe UI", 11F);
            EmpresaFornecedora.LocationFloat = new PointFloat(668.355F, 0F);
            EmpresaFornecedora.Name = "EmpresaFornecedora";
            EmpresaFornecedora.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            EmpresaFornecedora.SizeF = new SizeF(167.015F, 45.94002F);
            EmpresaFornecedora.StylePriority.UseBackColor = false;
            EmpresaFornecedora.StylePriority.UseBorders = false;
            EmpresaFornecedora.StylePriority.UseFont = false;
            EmpresaFornecedora.StylePriority.UseTextAlignment = false;
            EmpresaFornecedora.Text = "Nome do prescritor";
            EmpresaFornecedora.TextAlignment = TextAlignment.TopCenter;
            //
            // NumeroNotaFiscal
            //
            NumeroNotaFiscal.BackColor = Color.LightGray;
            NumeroNotaFiscal.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            NumeroNotaFiscal.Dpi = 100F;
            NumeroNotaFiscal.Font = new Font("Segoe UI", 11F);
            NumeroNotaFiscal.LocationFloat = new PointFloat(586.5792F, 0F);
            NumeroNotaFiscal.Multiline = true;
            NumeroNotaFiscal.Name = "NumeroNotaFiscal";
            NumeroNotaFiscal.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            NumeroNotaFiscal.SizeF = new SizeF(81.77576F, 45.94002F);
            NumeroNotaFiscal.StylePriority.UseBackColor = false;
            NumeroNotaFiscal.StylePriority.UseBorders = false;
            NumeroNotaFiscal.StylePriority.UseFont = false;
            NumeroNotaFiscal.StylePriority.UseTextAlignment = false;
            NumeroNotaFiscal.Text = "Data da RMNRA";
            NumeroNotaFiscal.TextAlignment = TextAlignment.TopCenter;
            //
            // TopMargin
            //
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 24.25F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 45.83327F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // ReportHeader
            //
            ReportHeader.Controls.AddRange(new XRControl[] {
                MesAno,
                xrLabel13,
                xrLabel12,
                xrLine3,
                xrLine2,
                xrLabel11,
                xrLabel10,
                xrLabel9,
                xrLine1,
                xrLabel8,
                xrLabel7,
                xrLabel6,
                xrLabel5,
                xrLabel4,
                Titulo,
                TituloCnpj,
                TituloRazaoSocial,
                RazaoSocial,
                Cnpj,
                TituloExercicio,
                xrLabel1,
                xrLabel2,
                NLicencaFuncionamento,
                xrLabel3});
            ReportHeader.Dpi = 100F;
            ReportHeader.HeightF = 251.2634F;
            ReportHeader.Name = "ReportHeader";
            //
            // MesAno
            //
            MesAno.Dpi = 100F;
            MesAno.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MesAno.LocationFloat = new PointFloat(996.7386F, 123.8467F);
            MesAno.Name = "MesAno";
            MesAno.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            MesAno.SizeF = new SizeF(89.79498F, 22.99999F);
            MesAno.StylePriority.UseFont = false;
            MesAno.StylePriority.UseTextAlignment = false;
            MesAno.Text = "Mês/Ano";
            MesAno.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel13
            //
            xrLabel13.Borders = BorderSide.All;
            xrLabel13.Dpi = 100F;
            xrLabel13.Font = new Font("Segoe UI", 9F);
            xrLabel13.LocationFloat = new PointFloat(21.875F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.SizeF = new SizeF(221.711F, 152.2899F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "(Carimbo do CNPJ)";
            xrLabel13.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel12
            //
            xrLabel12.Dpi = 100F;
            xrLabel12.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel12.LocationFloat = new PointFloat(730.353F, 228.2634F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new SizeF(27.3197F, 23F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Nº";
            xrLabel12.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLine3
            //
            xrLine3.Dpi = 100F;
            xrLine3.LocationFloat = new PointFloat(695.6747F, 249.18F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(34.67822F, 2.083344F);
            //
            // xrLine2
            //
            xrLine2.Dpi = 100F;
            xrLine2.LocationFloat = new PointFloat(757.6727F, 249.18F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(77.69733F, 2.083344F);
            //
            // xrLabel11
            //
            xrLabel11.Dpi = 100F;
            xrLabel11.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel11.LocationFloat = new PointFloat(668.355F, 228.2633F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel11.SizeF = new SizeF(27.3197F, 23F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "CR";
            xrLabel11.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLabel10
            //
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new PointFloat(345.8333F, 228.2633F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.SizeF = new SizeF(284.211F, 23F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Nome e ass. do responsável técnico";
            xrLabel10.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel9
            //
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.Dpi = 100F;
            xrLabel9.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new PointFloat(21.875F, 228.2633F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.SizeF = new SizeF(284.211F, 23F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Nome e ass. do representante legal";
            xrLabel9.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLine1
            //
            xrLine1.Dpi = 100F;
            xrLine1.LocationFloat = new PointFloat(996.7386F, 213.7633F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(149.2615F, 2.083336F);
            //
            // xrLabel8
            //
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel8.LocationFloat = new PointFloat(768.377F, 192.8466F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.SizeF = new SizeF(228.3614F, 23F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Nº Autorização especial:";
            xrLabel8.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLabel7
            //
            xrLabel7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Endereco")});
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new PointFloat(357.9937F, 106.29F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new SizeF(352.5844F, 63.55661F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel6
            //
            xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Telefone")});
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new PointFloat(556.4493F, 83.28997F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.SizeF = new SizeF(154.1288F, 23F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel5
            //
            xrLabel5.Dpi = 100F;
            xrLabel5.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(476.7057F, 83.28997F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new SizeF(79.74359F, 23F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Telefone:";
            xrLabel5.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel4
            //
            xrLabel4.Dpi = 100F;
            xrLabel4.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new PointFloat(278.25F, 106.29F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(79.74353F, 23F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Endereço:";
            xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            //
            // Titulo
            //
            Titulo.Dpi = 100F;
            Titulo.Font = new Font("Segoe UI", 19F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Titulo.LocationFloat = new PointFloat(278.25F, 0F);
            Titulo.Name = "Titulo";
            Titulo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            Titulo.SizeF = new SizeF(867.7499F, 60.28997F);
            Titulo.StylePriority.UseFont = false;
            Titulo.StylePriority.UseTextAlignment = false;
            Titulo.Text = "Titulo";
            Titulo.TextAlignment = TextAlignment.TopCenter;
            //
            // TituloCnpj
            //
            TituloCnpj.Dpi = 100F;
            TituloCnpj.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TituloCnpj.LocationFloat = new PointFloat(278.25F, 83.28997F);
            TituloCnpj.Name = "TituloCnpj";
            TituloCnpj.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            TituloCnpj.SizeF = new SizeF(44.32692F, 23F);
            TituloCnpj.StylePriority.UseFont = false;
            TituloCnpj.StylePriority.UseTextAlignment = false;
            TituloCnpj.Text = "Cnpj:";
            TituloCnpj.TextAlignment = TextAlignment.MiddleLeft;
            //
            // TituloRazaoSocial
            //
            TituloRazaoSocial.Dpi = 100F;
            TituloRazaoSocial.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TituloRazaoSocial.LocationFloat = new PointFloat(278.25F, 60.28997F);
            TituloRazaoSocial.Name = "TituloRazaoSocial";
            TituloRazaoSocial.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            TituloRazaoSocial.SizeF = new SizeF(102.99F, 23F);
            TituloRazaoSocial.StylePriority.UseFont = false;
            TituloRazaoSocial.StylePriority.UseTextAlignment = false;
            TituloRazaoSocial.Text = "Razão Social:";
            TituloRazaoSocial.TextAlignment = TextAlignment.MiddleLeft;
            //
            // RazaoSocial
            //
            RazaoSocial.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "RazaoSocial")});
            RazaoSocial.Dpi = 100F;
            RazaoSocial.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            RazaoSocial.LocationFloat = new PointFloat(381.24F, 60.28997F);
            RazaoSocial.Name = "RazaoSocial";
            RazaoSocial.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            RazaoSocial.SizeF = new SizeF(329.338F, 23F);
            RazaoSocial.StylePriority.UseFont = false;
            RazaoSocial.StylePriority.UseTextAlignment = false;
            RazaoSocial.TextAlignment = TextAlignment.MiddleLeft;
            //
            // Cnpj
            //
            Cnpj.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Cnpj")});
            Cnpj.Dpi = 100F;
            Cnpj.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Cnpj.LocationFloat = new PointFloat(322.5769F, 83.28997F);
            Cnpj.Name = "Cnpj";
            Cnpj.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            Cnpj.SizeF = new SizeF(154.1288F, 23F);
            Cnpj.StylePriority.UseFont = false;
            Cnpj.StylePriority.UseTextAlignment = false;
            Cnpj.TextAlignment = TextAlignment.MiddleLeft;
            //
            // TituloExercicio
            //
            TituloExercicio.Dpi = 100F;
            TituloExercicio.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TituloExercicio.LocationFloat = new PointFloat(906.9435F, 123.8467F);
            TituloExercicio.Name = "TituloExercicio";
            TituloExercicio.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            TituloExercicio.SizeF = new SizeF(89.79498F, 22.99999F);
            TituloExercicio.StylePriority.UseFont = false;
            TituloExercicio.StylePriority.UseTextAlignment = false;
            TituloExercicio.Text = "Mês/Ano:";
            TituloExercicio.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLabel1
            //
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat(768.377F, 169.8466F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(228.3614F, 23F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "N° Licença de Funcionamento:";
            xrLabel1.TextAlignment = TextAlignment.MiddleRight;
            //
            // xrLabel2
            //
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(732.7867F, 146.8466F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(263.9518F, 23F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "N° Autorização de Funcionamento:";
            xrLabel2.TextAlignment = TextAlignment.MiddleRight;
            //
            // NLicencaFuncionamento
            //
            NLicencaFuncionamento.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "NumeroLicencaFuncionamento")});
            NLicencaFuncionamento.Dpi = 100F;
            NLicencaFuncionamento.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            NLicencaFuncionamento.LocationFloat = new PointFloat(996.7386F, 169.8466F);
            NLicencaFuncionamento.Name = "NLicencaFuncionamento";
            NLicencaFuncionamento.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            NLicencaFuncionamento.SizeF = new SizeF(149.2613F, 22.99998F);
            NLicencaFuncionamento.StylePriority.UseFont = false;
            NLicencaFuncionamento.StylePriority.UseTextAlignment = false;
            NLicencaFuncionamento.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrLabel3
            //
            xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "NumeroAutorizacaoFuncinamento")});
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel3.LocationFloat = new PointFloat(996.7383F, 146.8466F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(149.2617F, 23F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            //
            // objectDataSource1
            //
            objectDataSource1.DataSource = typeof(BalancoVendaMedicamentoLivroDefinitivoDto);
            objectDataSource1.Name = "objectDataSource1";
            //
            // DetailReport
            //
            DetailReport.Bands.AddRange(new Band[] {
                Detail1,
                GroupHeader1});
            DetailReport.DataMember = "Itens";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Dpi = 100F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            Detail1.Controls.AddRange(new XRControl[] {
                xrTable1});
            Detail1.Dpi = 100F;
            Detail1.HeightF = 25F;
            Detail1.Name = "Detail1";
            //
            // xrTable1
            //
            xrTable1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTable1.Dpi = 100F;
            xrTable1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable1.LocationFloat = new PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] {
                xrTableRow1});
            xrTable1.SizeF = new SizeF(1156F, 25F);
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.StylePriority.UseFont = false;
            //
            // xrTableRow1
            //
            xrTableRow1.Cells.AddRange(new XRTableCell[] {
                xrTableCell1,
                xrTableCell2,
                xrTableCell6,
                xrTableCell7,
                xrTableCell5,
                xrTableCell4,
                xrTableCell9,
                xrTableCell11,
                xrTableCell10,
                xrTableCell8});
            xrTableRow1.Dpi = 100F;
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            //
            // xrTableCell1
            //
            xrTableCell1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.CodigoDcb")});
            xrTableCell1.Dpi = 100F;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell1.Weight = 0.8437498068251517D;
            //
            // xrTableCell2
            //
            xrTableCell2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.DescricaoDcb")});
            xrTableCell2.Dpi = 100F;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell2.Weight = 1.2033609855704621D;
            //
            // xrTableCell6
            //
            xrTableCell6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.NomeMedicamento")});
            xrTableCell6.Dpi = 100F;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell6.Weight = 1.6196232381568583D;
            //
            // xrTableCell7
            //
            xrTableCell7.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.ApresentacaoConcentracao")});
            xrTableCell7.Dpi = 100F;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell7.StylePriority.UsePadding = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell7.Weight = 1.1003213746148552D;
            //
            // xrTableCell5
            //
            xrTableCell5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.NumeroNotificacao")});
            xrTableCell5.Dpi = 100F;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell5.Weight = 1.0987350073527191D;
            //
            // xrTableCell4
            //
            xrTableCell4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.DataNotificacao", "{0:dd/MM/yyyy}")});
            xrTableCell4.Dpi = 100F;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell4.Weight = 0.8177573480762521D;
            //
            // xrTableCell9
            //
            xrTableCell9.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.NomePrescritor")});
            xrTableCell9.Dpi = 100F;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell9.StylePriority.UsePadding = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCell9.Weight = 1.6701502568889472D;
            //
            // xrTableCell11
            //
            xrTableCell11.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.CrmPrescritor")});
            xrTableCell11.Dpi = 100F;
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell11.StylePriority.UsePadding = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            xrTableCell11.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell11.Weight = 1.1185296283660153D;
            //
            // xrTableCell10
            //
            xrTableCell10.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.QuantidadePrescrita", "{0:#,0.00#}")});
            xrTableCell10.Dpi = 100F;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell10.StylePriority.UsePadding = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell10.Weight = 1.0616347567438191D;
            //
            // xrTableCell8
            //
            xrTableCell8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Itens.QuantidadeDispensada", "{0:#,0.00#}")});
            xrTableCell8.Dpi = 100F;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell8.StylePriority.UsePadding = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell8.Weight = 1.02613428919618D;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] {
                xrLabel16,
                CnpjEmpresa,
                EmpresaFornecedora,
                NomeMedicamento,
                DescricaoDcb,
                TituloCodigoDcb,
                NumeroNotaFiscal,
                xrLabel14,
                xrLabel15,
                xrLabel17});
            GroupHeader1.Dpi = 100F;
            GroupHeader1.HeightF = 46.00005F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            //
            // xrLabel16
            //
            xrLabel16.BackColor = Color.LightGray;
            xrLabel16.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel16.Dpi = 100F;
            xrLabel16.Font = new Font("Segoe UI", 11F);
            xrLabel16.LocationFloat = new PointFloat(1053.387F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel16.SizeF = new SizeF(102.6134F, 45.94002F);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Quantidade dispensada";
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            //
            // RelacaoMensalNotificacaoReceitaA
            //
            Bands.AddRange(new Band[] {
                Detail,
                TopMargin,
                BottomMargin,
                ReportHeader,
                DetailReport});
            ComponentStorage.AddRange(new IComponent[] {
                objectDataSource1});
            DataSource = objectDataSource1;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(6, 7, 24, 46);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Version = "15.2";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
