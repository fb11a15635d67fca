/*
 * Builds a product catalog report with photos, prices and stock. The constructor creates the
 * parameter view models and adds them to Parametros, which the UI shows and fills.
 * SubTituloRelatorio and ObterRelatorio then read the same objects. ObterRelatorio fetches
 * products from a remote service using the price table, brand and subgroup selections. It sorts
 * the products, decompresses their images and filters them locally by stock quantity and by active
 * status. It then places the list in a one- or two-column subreport inside the detail band.
 * InitializeComponent must run first because it creates the Catalogo subreport that ObterRelatorio
 * fills.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    /// <summary>
    /// The parameter view models are shared state: the constructor creates them, and both
    /// SubTituloRelatorio and ObterRelatorio read their current selections.
    /// </summary>
    public class ListaProdutosCatalogo : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        private readonly ComboBoxViewModel _opcoesMostrarProdutos;
        private readonly ComboBoxViewModel _opcoesColunas;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto> _tabelaPreco;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Marcas.MarcaDto> _marca;
        private readonly SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Grupos.SubGrupoDto> _subGrupo;
        private readonly ComboBoxViewModel _opcoesAtivosInativos;
        private readonly BoleanoViewModel _mostrarPrecoEQuantidade;
        /// <summary>
        /// Backing field for Favorito; only the property setter writes it, and that setter also
        /// publishes an event.
        /// </summary>
        private bool _favorito;
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private FormattingRule ImprimirSomenteSePossuiCampoPersonalizado;
        private CalculatedField calculatedField1;
        private XRSubreport Catalogo;

        public ListaProdutosCatalogo()
        {
            InitializeComponent();

            var itensFiltroProdutos = new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 1, Descricao = "Com quantidade negativa"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 2, Descricao = "Com quantidade zerada"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 3, Descricao = "Com quantidade maior que zero"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 4, Descricao = "Todos"}
            };
            // The codes here are matched by the first switch in ObterRelatorio. Code 1 keeps
            // negative quantities, 2 keeps zero and 3 keeps positive ones. Code 4, like any
            // unmatched code, keeps every product.
            _opcoesMostrarProdutos = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Mostrar produtos",
                Opcoes = itensFiltroProdutos
            }, "");
            // ReSharper disable once PossibleNullReferenceException
            _opcoesMostrarProdutos.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_opcoesMostrarProdutos);

            var itensSituacao = new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 1, Descricao = "Ativos"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 2, Descricao = "Inativos"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 3, Descricao = "Todos"}
            };
            // Codes 1 and 2 are tested both in SubTituloRelatorio and in the status switch of
            // ObterRelatorio. Code 3 reaches the default branch in both places, meaning active and
            // inactive together.
            _opcoesAtivosInativos = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Situação",
                Opcoes = itensSituacao
            }, "");
            // ReSharper disable once PossibleNullReferenceException
            _opcoesAtivosInativos.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_opcoesAtivosInativos);

            var itensOrdenacoes = new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 1, Descricao = "1 coluna"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 2, Descricao = "2 colunas"}
            };
            // Code 1 selects Catalogo1Coluna and code 2 selects Catalogo2Colunas in
            // ObterRelatorio. No other code assigns a subreport source.
            _opcoesColunas = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Mostrar em quantas colunas",
                Opcoes = itensOrdenacoes
            }, "");
            // ReSharper disable once PossibleNullReferenceException
            _opcoesColunas.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_opcoesColunas);

            _tabelaPreco = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto>(new SelecaoDto {Titulo = "Tabela de preço"}, "TabelaPrecoListaView", true);
            // The view model is created unconditionally, so SubTituloRelatorio and ObterRelatorio
            // can read _tabelaPreco even when the user lacks permission and the parameter is never
            // shown.
            if (DadosSistema.VerificarPermissao<TabelaPreco, Visualizar>())
            {
                Parametros.Add(_tabelaPreco);
            }

            _marca = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Marcas.MarcaDto>(new SelecaoDto { Titulo = "Marca" }, "MarcaListaView", true);
            Parametros.Add(_marca);

            _subGrupo = new SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Grupos.SubGrupoDto>(new SelecaoDto { Titulo = "SubGrupo" }, "ProdutoServicoSubGrupoListaView", true);
            Parametros.Add(_subGrupo);

            var itensOrdernacao = new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto>
            {
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 1, Descricao = "Código interno"},
                new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto {Codigo = 2, Descricao = "Descrição"}
            };
            // Unlike the other combos, this one is given no initial position here. ObterRelatorio
            // treats code 1 as sorting by internal code and any other code as sorting by
            // description.
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = itensOrdernacao
            }, "");
            Parametros.Add(_ordenacoesComboBox);

            // Defaults to true. The value is passed to the subreport constructor when
            // ObterRelatorio builds the catalog.
            _mostrarPrecoEQuantidade = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar preço e quantidade" }, "")
            {
                Valor = true
            };
            Parametros.Add(_mostrarPrecoEQuantidade);
        }

        /// <summary>
        /// Items appear in the order the constructor adds them; the price table entry is absent
        /// when permission is denied.
        /// </summary>
        public System.Collections.Generic.IList<TipoViewModelBase> Parametros { get; protected set; } = new System.Collections.Generic.List<TipoViewModelBase>();

        public string TituloRelatorio { get { return "Catálogo"; } }
        public string SubTituloRelatorio
        {
            get
            {
                string subTitulo;
                // Example: status code 2, brand description "X" and an empty subgroup and price
                // table give "Situação: Inativos Marca: X". The subgroup description is appended
                // without a label.
                if (_opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo == 1)
                    subTitulo = "Situação: Ativos";
                else if (_opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo == 2)
                    subTitulo = "Situação: Inativos";
                else
                    subTitulo = "Situação: Ativos e Inativos";

                if (!string.IsNullOrEmpty(_marca.DescricaoReferencia))
                    subTitulo += string.Format(" Marca: {0}", _marca.DescricaoReferencia);
                if (!string.IsNullOrEmpty(_subGrupo.DescricaoReferencia))
                    subTitulo += string.Format(" {0}", _subGrupo.DescricaoReferencia);
                if (!string.IsNullOrEmpty(_tabelaPreco.DescricaoReferencia))
                    subTitulo += string.Format(" Tabela de preço: {0}", _tabelaPreco.DescricaoReferencia);
                return subTitulo;
            }
        }
        public bool Retrato { get { return true; } }


        public async Task<XtraReport> ObterRelatorio()
        {
            // Only the price table, brand and subgroup references go to the service. Quantity and
            // active-status filtering happen locally below.
            var lista = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<System.Collections.Generic.IEnumerable<ProdutoListaCatalogoDto>>>(x => x.ObterListaProdutosCatalogo(_tabelaPreco.Referencia, _marca.Referencia, _subGrupo.Referencia));

            // For code 1 the sort key is CodigoInterno passed through ApenasNumeros().ToInt(), so
            // products are ordered by that integer rather than by the raw string.
            var results = (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1
                ? lista.OrderBy(x => x.CodigoInterno.ApenasNumeros().ToInt())
                : lista.OrderBy(x => x.Descricao));

            // Images are decompressed in place for every fetched product, including ones the
            // filters below will drop.
            foreach (var produto in results)
            {
                produto.Imagem = produto.Imagem.Decompress();
            }

            System.Collections.Generic.List<ProdutoListaCatalogoDto> resultadoFiltrado;
            // This first filter works on the sorted sequence. Unmatched codes, including 4,
            // materialize it unchanged with ToList.
            switch (_opcoesMostrarProdutos.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    resultadoFiltrado = results.Where(produto => produto.Quantidade < 0).ToListEmptyWhenNull();
                    break;
                case 2:
                    resultadoFiltrado = results.Where(a => a.Quantidade == 0).ToListEmptyWhenNull();
                    break;
                case 3:
                    resultadoFiltrado = results.Where(a => a.Quantidade > 0).ToListEmptyWhenNull();
                    break;
                default:
                    resultadoFiltrado = results.ToList();
                    break;
            }

            // The status filter runs on the list already narrowed by quantity, so both conditions
            // must hold. For example, "Com quantidade zerada" plus "Ativos" keeps only active
            // products with quantity 0.
            switch (_opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    resultadoFiltrado = resultadoFiltrado.Where(produto => produto.Ativo).ToList();
                    break;
                case 2:
                    resultadoFiltrado = resultadoFiltrado.Where(produto => !produto.Ativo).ToList();
                    break;
                default:
                    resultadoFiltrado = resultadoFiltrado.ToList();
                    break;
            }

            // The filtered list becomes the subreport's DataSource. The outer report stays bound
            // to bindingSource1, which only carries the DTO type for the designer.
            switch (_opcoesColunas.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    Catalogo.ReportSource = new Catalogo1Coluna(_mostrarPrecoEQuantidade.Valor)
                    {
                        DataSource = resultadoFiltrado
                    };
                    break;
                case 2:
                    Catalogo.ReportSource = new Catalogo2Colunas(_mostrarPrecoEQuantidade.Valor)
                    {
                        DataSource = resultadoFiltrado
                    };
                    break;
            }
            // Returns this same instance, so every call replaces the subreport source that the
            // previous call set.
            return this;
        }
        public string DescricaoDetalhada { get { return "Catálogo dos produtos cadastrados com foto e informações de preço e estoque."; } }

        public bool Favorito
        {
            get { return _favorito; }
            // Every assignment publishes FavoritouRelatorioEvent, even when the value does not
            // change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base report
        /// releases its own resources.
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
        /// The page is A4 at 94 by 1123 pixels at 96 dpi, with margins of 0 left and 100 right.
        /// That leaves 694 pixels, which is exactly the subreport width. BeginInit and EndInit
        /// bracket the setup so the binding source and report apply their settings together. The
        /// formatting rule makes a control visible when CamposPersonalizados has any items.
        /// calculatedField1 turns Ativo into 'Sim' or 'Não'.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            Catalogo = new XRSubreport();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ImprimirSomenteSePossuiCampoPersonalizado = new FormattingRule();
            calculatedField1 = new CalculatedField();
            bindingSource1 = new BindingSource(components);
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { Catalogo });
            Detail.Dpi = 96F;
            Detail.HeightF = 147.16F;
            Detail.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 96F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // Catalogo
            // 
            Catalogo.Dpi = 96F;
            Catalogo.LocationFloat = new PointFloat(0F, 0F);
            Catalogo.Name = "Catalogo";
            Catalogo.SizeF = new SizeF(694F, 147.16F);
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 96F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 96F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 96F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 96F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ImprimirSomenteSePossuiCampoPersonalizado
            // 
            ImprimirSomenteSePossuiCampoPersonalizado.Condition = "[CamposPersonalizados].Count()>0";
            ImprimirSomenteSePossuiCampoPersonalizado.Formatting.Visible = DefaultBoolean.True;
            ImprimirSomenteSePossuiCampoPersonalizado.Name = "ImprimirSomenteSePossuiCampoPersonalizado";
            // 
            // calculatedField1
            // 
            calculatedField1.Expression = "Iif([Ativo]==True, 'Sim', 'Não')";
            calculatedField1.Name = "calculatedField1";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ProdutoListaCatalogoDto);
            // 
            // ListaProdutosCatalogo
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            CalculatedFields.AddRange(new CalculatedField[] { calculatedField1 });
            DataSource = bindingSource1;
            Dpi = 96F;
            Font = new Font("Segoe UI", 10F);
            FormattingRuleSheet.AddRange(new FormattingRule[] { ImprimirSomenteSePossuiCampoPersonalizado });
            Margins = new Margins(0, 100, 0, 0);
            PageHeight = 1123;
            PageWidth = 794;
            PaperKind = PaperKind.A4;
            ReportUnit = ReportUnit.Pixels;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
