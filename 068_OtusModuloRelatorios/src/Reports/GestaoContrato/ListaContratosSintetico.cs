/*
 * Builds a DevExpress landscape report that lists contracts in summary form, one row per contract.
 * The constructor creates the filter view models and adds them to Parametros, which is the list of
 * parameters exposed to the caller. ObterRelatorio later reads the same view model instances. It
 * passes their selections to the contract management service over DadosSistema's channel, sorts
 * the returned rows by the chosen ordering, and binds them as DataSource. SubTituloRelatorio reads
 * those same selections to describe the filters in use, and InitializeComponent lays out the bands
 * and binds each label to a GestaoContratoRelatorioDto field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Extensions;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.GestaoContrato
{
    public class ListaContratosSintetico : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Each filter is kept in a field as well as in Parametros, so the values the user edits
        /// through Parametros are the ones ObterRelatorio and SubTituloRelatorio read.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _tipoDataComboBox;
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _opcoesAtivosInativos;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Financeiros.GestaoContratos.TipoContratoDto> _tipoContrato;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _situacoesComboBox;
        private readonly ComboBoxViewModel _tipoFaturamentoComboBox;

        /// <summary>
        /// Parameters appear in the order they are added in the constructor; _consolidado is first
        /// when it is added at all.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ListaContratosSintetico()
        {
            InitializeComponent();
            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            // The consolidated flag is offered only when both DadosSistema flags are true.
            // Otherwise _consolidado still exists with Valor false, and that false is what
            // ObterRelatorio sends to the service.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }

            // The whole selected CodigoDescricaoDto is sent to the service, not just its code. The
            // subtitle lowercases its Descricao, so selecting code 0 yields "Por data de vigência:
            // ...".
            var listaTipoData = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 0,
                    Descricao = "Vigência"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Inclusão"
                }
            };
            _tipoDataComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Filtrar por data", Opcoes = listaTipoData }, "");
            Parametros.Add(_tipoDataComboBox);

            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
            var listaOpcoesAtivosInativos = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Ativos"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Inativos"
                },
                new CodigoDescricaoDto
                {
                    Codigo = 3,
                    Descricao = "Todos"
                },
            };

            _opcoesAtivosInativos = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação", Opcoes = listaOpcoesAtivosInativos }, "");
            // SubTituloRelatorio and ObterRelatorio dereference ItemSelecionado on every combo
            // box, so each combo needs a selection before either runs. Only this combo, billing
            // type and status get an explicit positioning call here.
            _opcoesAtivosInativos.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_opcoesAtivosInativos);

            // Referencia from this selection goes to the service as the contract type filter, and
            // DescricaoReferencia feeds the optional part of the subtitle.
            _tipoContrato = new SelecaoViewModel<MelriRa.Application.Main.Dto.Financeiros.GestaoContratos.TipoContratoDto> (new SelecaoDto { Titulo = "Tipo do contrato" }, "TipoContratoListaView", true);
            Parametros.Add(_tipoContrato);

            var listaTipoFaturamento = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto()
                {
                    Codigo = 1,
                    Descricao = "Mensal"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 2,
                    Descricao = "Outros"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 3,
                    Descricao = "Todos"
                }
            };
            _tipoFaturamentoComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo do faturamento", Opcoes = listaTipoFaturamento }, "");
            _tipoFaturamentoComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_tipoFaturamentoComboBox);

            var listaSituacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto()
                {
                    Codigo = 1,
                    Descricao = "Válido"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 2,
                    Descricao = "Vence em menos de 30 dias"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 3,
                    Descricao = "Vencido"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 4,
                    Descricao = "Cancelado"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 5,
                    Descricao = "Todos"
                }
            };
            _situacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Status", Opcoes = listaSituacoes }, "");
            _situacoesComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_situacoesComboBox);

            var listaOrdenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto()
                {
                    Codigo = 1,
                    Descricao = "Número do contrato"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 2,
                    Descricao = "Pessoa"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 3,
                    Descricao = "Data inicial"
                },
                new CodigoDescricaoDto()
                {
                    Codigo = 4,
                    Descricao = "Data final"
                }
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = listaOrdenacoes }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Lista de contratos sintético";

        public string SubTituloRelatorio 
        {
            get 
            { 
                string complemento = $"Situação: {_opcoesAtivosInativos.ComboBox.ItemSelecionado.Descricao}.  " +
                    $"Status: {_situacoesComboBox.ComboBox.ItemSelecionado.Descricao}.  " +
                    $"Tipo do faturamento: {_tipoFaturamentoComboBox.ComboBox.ItemSelecionado.Descricao}.  " +
                    $"Por data de {_tipoDataComboBox.ComboBox.ItemSelecionado.Descricao.ToLower()}: " +
                    $"{_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}.";
                // The contract type text is appended only when a description exists, so with no
                // type chosen the subtitle ends at the date range. The appended part has no
                // closing period.
                if(!string.IsNullOrEmpty(_tipoContrato.DescricaoReferencia))
                {
                    complemento += $" Tipo do contrato: {_tipoContrato.DescricaoReferencia}";
                }
                return complemento;
            } 
        }

        public bool Retrato => false;

        public async Task<XtraReport> ObterRelatorio()
        {
            // Arguments follow the service signature order: date type, initial date, final date,
            // billing type, active/inactive option, status, consolidated flag, contract type
            // reference. Reordering them would silently swap filters of the same type.
            var resultado = await DadosSistema.GetService().Canal<IGestaoContratoModuleService, Task<IEnumerable<GestaoContratoRelatorioDto>>>(x =>
            {
                return x.ObterListaContratosSintetico(_tipoDataComboBox.ComboBox.ItemSelecionado, _dataInicial.DataHora, _dataFinal.DataHora, _tipoFaturamentoComboBox.ComboBox.ItemSelecionado, _opcoesAtivosInativos.ComboBox.ItemSelecionado, _situacoesComboBox.ComboBox.ItemSelecionado, _consolidado.Valor, _tipoContrato.Referencia);
            });

            // Any ordering code other than 1 to 4 matches no case and leaves DataSource unchanged.
            // That is either bindingSource1 from InitializeComponent or the rows bound on an
            // earlier call. OrderBy is deferred, so sorting happens when the report enumerates the
            // rows.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    DataSource = resultado.OrderBy(x => x.NumeroContrato);
                    break;
                case 2:
                    DataSource = resultado.OrderBy(x => x.PessoaNome);
                    break;
                case 3:
                    DataSource = resultado.OrderBy(x => x.DataInicial);
                    break;
                case 4:
                    DataSource = resultado.OrderBy(x => x.DataFinal);
                    break;
            }

            // Returns this same instance, so the caller renders the report whose parameters and
            // DataSource were just set.
            return this;
        }

        public string DescricaoDetalhada => "Lista de contratos sintético, com possibilidade de filtrar por data, situação ativo/inativo, tipo do faturamento e status.";

        private bool _favorito;
        public bool Favorito
        {
            get
            {
                return _favorito;
            }

            set
            {
                // The event is published on every assignment, including one that sets the value it
                // already had.
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }

        }

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel25;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel15;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel9;
        private CalculatedField DiasAtraso;
        private XRLabel xrLabel29;
        private XRLabel xrLabel19;
        private CalculatedField DataRecebimento;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel14;
        private ReportFooterBand ReportFooter;
        private XRLine xrLine3;
        private XRLabel xrLabel33;
        private XRLabel xrLabel8;
        private XRLabel xrLabel2;
        private XRLabel xrLabel21;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel7;
        private XRLabel xrLabel1;

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout at 254 DPI in tenths of a millimetre, on A4 landscape at 2970 by 2100.
        /// Each header label in GroupHeader1 shares its X position and width with the detail label
        /// for the same column; for example, "Pessoa" and the PessoaNome field are both at 261.5
        /// with width 733.8, so moving a column means editing both. The footer count and the sum of
        /// Valor use SummaryRunning.Page, so they restart on each page. The calculated fields refer
        /// to DataVencimento and DataQuitacao.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel1 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.DiasAtraso = new CalculatedField();
            this.DataRecebimento = new CalculatedField();
            this.xrLabel14 = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrLabel6 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.xrLine3 = new XRLine();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel29,
            this.xrLabel25,
            this.xrLabel22,
            this.xrLabel20});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Detail.HeightF = 58.42001F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DiaVencimentoFinanceiro")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI", 10F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1654.576F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(250.0001F, 58.42F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.TopCenter;
            this.xrLabel7.WordWrap = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PessoaTelefone")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI", 10F);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1346.368F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(308.2083F, 58.42F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel8.WordWrap = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = BorderSide.Bottom;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PessoaDocumento")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 10F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(995.2964F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(351.0712F, 58.42F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel2.WordWrap = false;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Valor", "{0:n2}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 10F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(2630.418F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(216.5818F, 58.42F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrLabel25";
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Borders = BorderSide.Bottom;
            this.xrLabel29.BorderWidth = 1F;
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Status")});
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Segoe UI", 10F);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2179.742F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(450.676F, 58.42F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseBorderWidth = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UsePadding = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel29.WordWrap = false;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = BorderSide.Bottom;
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TipoFaturamento", "{0:n2}")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI", 10F);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1904.576F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(275.166F, 58.42F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = BorderSide.Bottom;
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PessoaNome")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI", 10F);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(261.5116F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(733.7848F, 58.42F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel22.WordWrap = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel20.BorderWidth = 1F;
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NumeroContrato")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI", 10F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(3.000305F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(258.5113F, 58.42F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseBorderWidth = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.TextAlignment = TextAlignment.TopCenter;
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
            this.BottomMargin.HeightF = 96.35745F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel1,
            this.xrLabel21,
            this.xrLabel4,
            this.xrLabel19,
            this.xrLabel15,
            this.xrLabel13,
            this.xrLabel11,
            this.xrLabel9});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1.HeightF = 58.42012F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = Color.Silver;
            this.xrLabel1.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1654.576F, 0F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(250F, 58.42003F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Vencimento";
            this.xrLabel1.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel21
            // 
            this.xrLabel21.BackColor = Color.Silver;
            this.xrLabel21.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(995.2964F, 4.037221E-05F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(351.0712F, 58.42F);
            this.xrLabel21.StylePriority.UseBackColor = false;
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "CPF/CNPJ";
            this.xrLabel21.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BackColor = Color.Silver;
            this.xrLabel4.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2630.418F, 8.010864E-05F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(216.582F, 58.42004F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Valor\r\n";
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.BackColor = Color.Silver;
            this.xrLabel19.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel19.BorderWidth = 1F;
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2179.743F, 8.010864E-05F);
            this.xrLabel19.Multiline = true;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(450.6753F, 58.41998F);
            this.xrLabel19.StylePriority.UseBackColor = false;
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseBorderWidth = false;
            this.xrLabel19.StylePriority.UsePadding = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "Status\r\n";
            this.xrLabel19.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel15
            // 
            this.xrLabel15.BackColor = Color.Silver;
            this.xrLabel15.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1904.576F, 4.037221E-05F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(275.1669F, 58.42001F);
            this.xrLabel15.StylePriority.UseBackColor = false;
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Faturamento";
            this.xrLabel15.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = Color.Silver;
            this.xrLabel13.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1346.368F, 4.037221E-05F);
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(308.2083F, 58.42003F);
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "Telefone";
            this.xrLabel13.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BackColor = Color.Silver;
            this.xrLabel11.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(261.5116F, 4.037221E-05F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(733.7848F, 58.42F);
            this.xrLabel11.StylePriority.UseBackColor = false;
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Pessoa";
            this.xrLabel11.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BackColor = Color.Silver;
            this.xrLabel9.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel9.BorderWidth = 1F;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3.000301F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(258.5113F, 58.42003F);
            this.xrLabel9.StylePriority.UseBackColor = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseBorderWidth = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Número";
            this.xrLabel9.TextAlignment = TextAlignment.TopCenter;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(GestaoContratoRelatorioDto);
            // 
            // DiasAtraso
            // 
            this.DiasAtraso.Expression = "Iif(DateDiffDay([DataVencimento],LocalDateTimeNow()) > 0, DateDiffDay([DataVencimento],LocalDateTimeNow()),0)";
            this.DiasAtraso.Name = "DiasAtraso";
            // 
            // DataRecebimento
            // 
            this.DataRecebimento.Expression = "Iif([DataQuitacao]=='01/01/0001 00:00:00', '' , [DataQuitacao])";
            this.DataRecebimento.Name = "DataRecebimento";
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.None;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Valor")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(2566.918F, 29.7606F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(280.082F, 58.41998F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Page;
            this.xrLabel14.Summary = xrSummary1;
            this.xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel33,
            this.xrLine3,
            this.xrLabel14});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 112.8889F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.None;
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Valor")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1791.278F, 29.76062F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(176.8945F, 58.41998F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary2.Func = SummaryFunc.Count;
            xrSummary2.Running = SummaryRunning.Page;
            this.xrLabel6.Summary = xrSummary2;
            this.xrLabel6.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 12F);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1304.459F, 29.76061F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(486.8195F, 58.41998F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Quantidade de contratos:";
            this.xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new Font("Segoe UI", 12F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(2219.527F, 29.7606F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(347.3911F, 58.41999F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "Soma de valores:";
            this.xrLabel33.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLine3
            // 
            this.xrLine3.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLine3.BorderWidth = 1.2F;
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LineWidth = 3;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(3.000221F, 24.46895F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new SizeF(2844F, 5.291666F);
            this.xrLine3.StylePriority.UseBorderDashStyle = false;
            this.xrLine3.StylePriority.UseBorderWidth = false;
            // 
            // ListaContratosSintetico
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.DiasAtraso,
            this.DataRecebimento});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 123, 0, 96);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
