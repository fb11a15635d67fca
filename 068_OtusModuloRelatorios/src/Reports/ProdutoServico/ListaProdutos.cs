/*
 * A landscape product-list report that gathers its filter choices as parameter view models, then
 * rebuilds its own layout and data on demand. The constructor runs the designer setup and fills
 * Parametros with combo boxes, two selections and a flag, in a fixed order. ObterRelatorio reads
 * those current selections, shows or hides the cost and Ativo columns and moves the labels the
 * designer created, then asks a remote service for products. It sorts and filters the rows locally
 * and assigns them as the report's DataSource. The Favorito setter broadcasts each change through
 * the system event publisher.
 */
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.ViewModels.Tipos.Determinacoes;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Point = System.Drawing.Point;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public partial class ListaProdutos : DevExpress.XtraReports.UI.XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Each option list's Codigo values are the numbers that SubTituloRelatorio and
        /// ObterRelatorio compare against, so renumbering or reordering an option changes which
        /// branch runs.
        /// </summary>
        public ListaProdutos()
        {
            // Must run first: it creates the labels, bindings and summaries that ObterRelatorio
            // later repositions and rebinds.
            InitializeComponent();

            List<CodigoDescricaoDto> opcoesMostrarProdutos = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto() { Codigo = 1, Descricao = "Com quantidade negativa"},
                new CodigoDescricaoDto() { Codigo = 2, Descricao = "Com quantidade mínima atingida ou ultrapassada"},
                new CodigoDescricaoDto() { Codigo = 3, Descricao = "Com quantidade mínima ultrapassada" },
                new CodigoDescricaoDto() { Codigo = 4, Descricao = "Com quantidade máxima atingida ou ultrapassada"},
                new CodigoDescricaoDto() { Codigo = 5, Descricao = "Com quantidade máxima ultrapassada" },
                new CodigoDescricaoDto() { Codigo = 6, Descricao = "Com quantidade zerada"},
                new CodigoDescricaoDto() { Codigo = 7, Descricao = "Com quantidade maior que zero" },
                new CodigoDescricaoDto() { Codigo = 8, Descricao = "Com preço de venda abaixo do preço de custo"},
                new CodigoDescricaoDto() { Codigo = 9, Descricao = "Com preço de venda abaixo do preço de custo médio" },
                new CodigoDescricaoDto() { Codigo = 10, Descricao = "Todos"},
            };
            _opcoesMostrarProdutos = new ComboBoxViewModel(new ComboBoxDto() { Titulo = "Mostrar produtos", Opcoes = opcoesMostrarProdutos });
            _opcoesMostrarProdutos.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_opcoesMostrarProdutos);

            // Codes 1 and 2 filter rows by Ativo; code 3 keeps both and is also the only choice
            // that shows the Ativo column.
            List<CodigoDescricaoDto> opcoesAtivosInativos = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Ativos" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Inativos" },
                new CodigoDescricaoDto(){ Codigo = 3, Descricao = "Todos" }
            };
            _opcoesAtivosInativos = new ComboBoxViewModel(new ComboBoxDto() { Titulo = "Situação", Opcoes = opcoesAtivosInativos });
            _opcoesAtivosInativos.ComboBox.PosicionarNoPrimeiro();
            Parametros.Add(_opcoesAtivosInativos);

            // The selection is always built, so ObterRelatorio can read _tabelaPreco.Referencia
            // even when the user lacks view permission on price tables; without that permission it
            // is simply not offered as a parameter.
            _tabelaPreco = new SelecaoViewModel<TabelaPrecoDto>(new SelecaoDto { Titulo = "Tabela de preço" }, "TabelaPrecoListaView", true);
            if (DadosSistema.VerificarPermissao<Module.TabelaPreco, Right.Visualizar>())
            {
                Parametros.Add(_tabelaPreco);
            }

            // Code 1 sorts by CodigoInterno converted to a number; any other code sorts by
            // Descricao.
            List<CodigoDescricaoDto> opcoesOrdenacao = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Código interno" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Descrição" }
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = opcoesOrdenacao });
            Parametros.Add(_ordenacoesComboBox);

            List<CodigoDescricaoDto> opcoesVendaveis = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Todos" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Vendáveis" },
                new CodigoDescricaoDto(){ Codigo = 3, Descricao = "Não vendáveis" }
            };

            _opcoesVendaveis = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Quanto a opção vendável mostrar itens", Opcoes = opcoesVendaveis });
            Parametros.Add(_opcoesVendaveis);

            // The validator accepts a person only when their Fornecedor is not a
            // FornecedorDtoNull, and shows the given message otherwise.
            _fornecedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Fornecedor" }, "PessoaListaView", new ValidateParameterPessoa<PessoaDto>(x => !x.Fornecedor.Is<FornecedorDtoNull>(), "Selecione uma pessoa do tipo 'Fornecedor'!", TipoPessoaCadastro.Fornecedor, HorizontalAlignment.Center));
            Parametros.Add(_fornecedor);

            List<CodigoDescricaoDto> opcoesQuantidadeEstoqueSaldo = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Quantidade" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Quantidade saldo" }
            };

            // The selected code is passed unchanged to the service call; this class does not
            // interpret it.
            _opcoesQuantidadeEstoqueSaldo = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Quantidade em estoque/saldo", Opcoes = opcoesQuantidadeEstoqueSaldo });
            Parametros.Add(_opcoesQuantidadeEstoqueSaldo);

            // Starts as true; when false, ObterRelatorio hides every cost label and shifts the
            // remaining columns right.
            _mostrarCustos = new BoleanoViewModel(new BoleanoDto { Titulo = "Mostrar preços de custo" }) { Valor = true };
            Parametros.Add(_mostrarCustos);

            List<CodigoDescricaoDto> opcoesPesaveis = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Todos" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Pesáveis" },
                new CodigoDescricaoDto(){ Codigo = 3, Descricao = "Não pesáveis" }
            };


            _opcoesPesaveis = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Quanto a opção pesável mostrar itens", Opcoes = opcoesPesaveis });
            Parametros.Add(_opcoesPesaveis);

            List<CodigoDescricaoDto> opcoesCusto = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto(){ Codigo = 1, Descricao = "Preço de custo" },
                new CodigoDescricaoDto(){ Codigo = 2, Descricao = "Custo médio" }
            };

            // Read only when _mostrarCustos is true, to choose between plain cost and average cost
            // bindings.
            _opcoesCusto = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Qual custo mostrar", Opcoes = opcoesCusto });
            Parametros.Add(_opcoesCusto);
        }

        private readonly ComboBoxViewModel _opcoesMostrarProdutos;
        private readonly ComboBoxViewModel _opcoesAtivosInativos;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _opcoesVendaveis;
        private readonly ComboBoxViewModel _opcoesCusto;
        private readonly ComboBoxViewModel _opcoesPesaveis;
        private readonly ComboBoxViewModel _opcoesQuantidadeEstoqueSaldo;
        private readonly SelecaoViewModel<TabelaPrecoDto> _tabelaPreco;
        private readonly SelecaoValidacaoViewModel<PessoaDto> _fornecedor;
        private readonly BoleanoViewModel _mostrarCustos;

        /// <summary>
        /// Filled entirely by the constructor; the order of Add calls is the order of the list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        public string TituloRelatorio { get { return "Lista de produtos"; } }

        public string SubTituloRelatorio
        {
            get
            {
                string descricaoOpcaoVendaveis = _opcoesVendaveis.ComboBox.ItemSelecionado.Codigo == 1 ? "Quanto a opção vendável: Todos" : _opcoesVendaveis.ComboBox.ItemSelecionado.Codigo == 2 ? "Quanto a opção vendável: Vendáveis" : "Quanto a opção vendável: Não vendáveis";
                string descricaoOpcaoPesaveis = _opcoesPesaveis.ComboBox.ItemSelecionado.Codigo == 1 ? "Quanto a opção pesável: Todos" : _opcoesPesaveis.ComboBox.ItemSelecionado.Codigo == 2 ? "Quanto a opção pesável: Pesáveis" : "Quanto a opção pesável: Não pesáveis";
                string descricaoOpcaoSituacao = _opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo == 1 ? "Situação: Ativos" : _opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo == 2 ? "Situação: Inativos" : "Situação: Ativos e Inativos";

                return $"{descricaoOpcaoVendaveis}. {descricaoOpcaoPesaveis}. {descricaoOpcaoSituacao}.";
            }
        }
        /// <summary>
        /// Matches the designer's Landscape setting on an A4 page 1123 pixels wide.
        /// </summary>
        public bool Retrato { get { return false; } }

        /// <summary>
        /// Mutates and returns this same report instance. Both branches of each layout decision set
        /// visibility, positions and widths explicitly, so a later call with different choices
        /// resets the columns instead of inheriting the previous layout.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            if (this._mostrarCustos.Valor)
            {
                lblTituloCusto.Visible = true;
                lblTituloTotalCusto.Visible = true;
                lblCusto.Visible = true;
                lblTotalCusto.Visible = true;
                lblTotalGeralCusto.Visible = true;

                // Case 1 restores the same bindings the designer created, so switching back from
                // average cost works; a code outside 1 and 2 leaves whatever bindings were set
                // last.
                switch (_opcoesCusto.ComboBox.ItemSelecionado.Codigo)
                {
                    case 1:
                        this.lblTituloCusto.Text = "Custo";
                        this.lblTituloTotalCusto.Text = "Total Custo";

                        this.lblCusto.DataBindings.Clear();
                        this.lblCusto.DataBindings.Add(new XRBinding("Text", null, "PrecoCusto", "{0:n2}"));

                        this.lblTotalCusto.DataBindings.Clear();
                        this.lblTotalCusto.DataBindings.Add(new XRBinding("Text", null, "CustoTotal", "{0:n2}"));

                        this.lblTotalGeralCusto.DataBindings.Clear();
                        // The footer binding carries no format string because the label's Summary,
                        // running over the whole report, formats the total as {0:n2}.
                        this.lblTotalGeralCusto.DataBindings.Add(new XRBinding("Text", null, "CustoTotal"));
                        break;

                    case 2:
                        this.lblTituloCusto.Text = "Médio";
                        this.lblTituloTotalCusto.Text = "Tot médio";

                        this.lblCusto.DataBindings.Clear();
                        this.lblCusto.DataBindings.Add(new XRBinding("Text", null, "PrecoCustoMedio", "{0:n2}"));

                        this.lblTotalCusto.DataBindings.Clear();
                        this.lblTotalCusto.DataBindings.Add(new XRBinding("Text", null, "CustoMedioTotal", "{0:n2}"));

                        this.lblTotalGeralCusto.DataBindings.Clear();
                        this.lblTotalGeralCusto.DataBindings.Add(new XRBinding("Text", null, "CustoMedioTotal"));
                        break;
                }

                // With costs shown, these coordinates are the designer's own positions (Descrição
                // 223 wide, Últ. compra at 435 up to Máxima at 751), leaving 810 to 960 for Custo
                // and Total Custo.
                this.lblTituloMaxima.Location = new Point(751, 0);
                this.lblTituloMinima.Location = new Point(691, 0);
                this.lblTituloQuantidade.Location = new Point(636, 0);
                this.lblTituloUnidade.Location = new Point(605, 0);

                this.lblTituloUltimaCompra.Location = new Point(435, 0);
                this.lblTituloUltimaVenda.Location = new Point(520, 0);


                this.lblTituloDescricao.Width = 223;
                this.lblDescricao.Width = 223;

                this.lblUltimaCompra.Location = new Point(435, 0);
                this.lblUltimaVenda.Location = new Point(520, 0);

                this.lblUnidade.Location = new Point(605, 0);
                this.lblQuantidade.Location = new Point(636, 0);
                this.lblMinima.Location = new Point(691, 0);
                this.lblMaxima.Location = new Point(751, 0);

            }
            else
            {
                lblTituloCusto.Visible = false;
                lblTituloTotalCusto.Visible = false;
                lblCusto.Visible = false;
                lblTotalCusto.Visible = false;
                lblTotalGeralCusto.Visible = false;

                // Hiding Custo (60) and Total Custo (89) frees 149 pixels, and every column to
                // their left shifts right by that amount: Máxima 751 to 900, Mínima 691 to 840,
                // Qtde 636 to 785, Un 605 to 754, Últ. compra 435 to 584, Últ. venda 520 to 669,
                // while Descrição widens 223 to 372.
                this.lblTituloMaxima.Location = new Point(900, 0);
                this.lblTituloMinima.Location = new Point(840, 0);
                this.lblTituloQuantidade.Location = new Point(785, 0);
                this.lblTituloUnidade.Location = new Point(754, 0);

                this.lblTituloUltimaCompra.Location = new Point(584, 0);
                this.lblTituloUltimaVenda.Location = new Point(669, 0);

                this.lblTituloDescricao.Width = 372;
                this.lblDescricao.Width = 372;
                this.lblUltimaCompra.Location = new Point(584, 0);
                this.lblUltimaVenda.Location = new Point(669, 0);
                this.lblUnidade.Location = new Point(754, 0);
                this.lblQuantidade.Location = new Point(785, 0);
                this.lblMinima.Location = new Point(840, 0);
                this.lblMaxima.Location = new Point(900, 0);
            }

            // When only active or only inactive products are listed, the Ativo column would hold a
            // single value, so it is hidden and Código takes its 42 pixels, starting at 0 and
            // widening to 97; with code 3 Ativo occupies 0 to 42 and Código starts at 42.
            if (_opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo != 3)
            {
                this.lblTituloAtivo.Visible = false;
                this.lblInformacaoAtivo.Visible = false;
                this.lblTituloCodigo.Width = 97;
                this.lblInformacaoCodigo.Width = 97;
                this.lblTituloCodigo.Location = new System.Drawing.Point(0, 0);
                this.lblInformacaoCodigo.Location = new System.Drawing.Point(0, 0);
            }
            else
            {
                this.lblTituloAtivo.Visible = true;
                this.lblInformacaoAtivo.Visible = true;
                this.lblTituloCodigo.Width = 57;
                this.lblInformacaoCodigo.Width = 57;
                this.lblTituloCodigo.Location = new System.Drawing.Point(42, 0);
                this.lblInformacaoCodigo.Location = new System.Drawing.Point(42, 0);
            }


            // The service receives the price table, vendável code, supplier, quantity mode and
            // pesável code; the situação, ordering and "Mostrar produtos" choices are applied
            // locally below.
            var resultado = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<ProdutoListaDto>>>(x => x.ObterListaProdutos(_tabelaPreco.Referencia, _opcoesVendaveis.ComboBox.ItemSelecionado.Codigo, _fornecedor.Referencia, _opcoesQuantidadeEstoqueSaldo.ComboBox.ItemSelecionado.Codigo, _opcoesPesaveis.ComboBox.ItemSelecionado.Codigo));

            // Converting CodigoInterno with ToInt makes the order numeric, so code "10" follows
            // "9" instead of "1".
            var resultadoOrdenado = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? resultado.OrderBy(x => x.CodigoInterno.ToInt()) : resultado.OrderBy(x => x.Descricao);

            List<ProdutoListaDto> resultadoFiltrado;

            // Any code other than 1 or 2, including 3, keeps all rows.
            switch (_opcoesAtivosInativos.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    resultadoFiltrado = resultadoOrdenado.Where(produto => produto.Ativo).ToList();
                    break;
                case 2:
                    resultadoFiltrado = resultadoOrdenado.Where(produto => !produto.Ativo).ToList();
                    break;
                default:
                    resultadoFiltrado = resultadoOrdenado.ToList();
                    break;
            }

            // Cases 2 to 5 require the limit to be above zero, so products without a minimum or
            // maximum set (0) never match. Example: minimum 5, quantity 5 passes case 2 (>=) but
            // not case 3 (>).
            switch (_opcoesMostrarProdutos.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    this.DataSource = resultadoFiltrado.Where(produto => produto.Quantidade < 0).ToList();
                    break;
                case 2:
                    this.DataSource = resultadoFiltrado.Where(a => a.QuantidadeMinima > 0 && a.QuantidadeMinima >= a.Quantidade).ToList();
                    break;
                case 3:
                    this.DataSource = resultadoFiltrado.Where(a => a.QuantidadeMinima > 0 && a.QuantidadeMinima > a.Quantidade).ToList();
                    break;
                case 4:
                    this.DataSource = resultadoFiltrado.Where(a => a.QuantidadeMaxima > 0 && a.Quantidade >= a.QuantidadeMaxima).ToList();
                    break;
                case 5:
                    this.DataSource = resultadoFiltrado.Where(a => a.QuantidadeMaxima > 0 && a.Quantidade > a.QuantidadeMaxima).ToList();
                    break;
                case 6:
                    this.DataSource = resultadoFiltrado.Where(a => a.Quantidade == 0).ToList();
                    break;
                case 7:
                    this.DataSource = resultadoFiltrado.Where(a => a.Quantidade > 0).ToList();
                    // Only this branch reveals the footer quantity total, which the designer
                    // creates hidden.
                    this.somaQtd.Visible = true;
                    break;
                case 8:
                    // This case always compares against PrecoCusto and case 9 against
                    // PrecoCustoMedio, regardless of which cost the report displays.
                    this.DataSource = resultadoFiltrado.Where(a => a.PrecoVenda < a.PrecoCusto).ToList();
                    break;
                case 9:
                    this.DataSource = resultadoFiltrado.Where(a => a.PrecoVenda < a.PrecoCustoMedio).ToList();
                    break;
                default:
                    this.DataSource = resultadoFiltrado.ToList();
                    break;
            }

            return this;
        }

        public string DescricaoDetalhada { get { return "Relação dos produtos cadastrados com informações de preço e estoque, com filtro por fornecedor.\nSe o fornecedor não for informado o relatório irá ignorar este filtro."; } }

        private bool _favorito = false;
        /// <summary>
        /// The setter publishes an event on every assignment, even when the value does not change.
        /// </summary>
        public bool Favorito
        {
            get
            {
                return _favorito;
            }

            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new MelriRa.Infrastructure.Crosscutting.Report.Events.FavoritouRelatorioEvent(this, value));
            }
        }
    }
}
