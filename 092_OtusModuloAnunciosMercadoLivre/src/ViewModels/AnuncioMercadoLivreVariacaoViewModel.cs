/*
 * Supports the variations tab of a Mercado Livre listing editor. It turns the product's stock grid
 * into one editable variation per grid cell, and maps each distinct grid value to a value of the
 * Mercado Livre attribute chosen for the grid's line or column. When the category demands a size
 * chart, it lists the seller's charts for the listing's domain, can create a new one, and links
 * each variation to a chart row. Loading starts in the constructor (grid from stock) and in
 * ProjectedAsViewModel (saved variations, then category attributes, then charts). A generation
 * counter discards stale async results. AtualizarDto writes selections, variations and attribute
 * combinations back into the listing DTO.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos;
using Otus.Modulo.AnunciosMercadoLivre.ViewModels.Variacoes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Attribute = MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias.Attribute;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    /// <summary>
    /// Validity and pendencies are recomputed through property-change notifications raised after
    /// every grid, mapping, chart or variation change. Callers therefore read Valid, Pendencies and
    /// PendenciasTexto rather than caching them.
    /// </summary>
    public class AnuncioMercadoLivreVariacaoViewModel : ViewModelDtoBase<AnuncioDto>
    {
        /// <summary>
        /// Parent listing view model, which supplies the title, price, product reference, sync flag
        /// and stock. Its events are subscribed in the constructor and released in Dispose.
        /// </summary>
        private readonly AnuncioMercadoLivreViewModel _anuncioViewModel;
        /// <summary>
        /// Category tab view model. Its attribute list is the only source of the GENDER and BRAND
        /// filters used for size chart lookup and creation.
        /// </summary>
        private readonly AnuncioMercadoLivreCategoriaViewModel _categoriaViewModel;
        private readonly MercadoLivreApi _api;
        /// <summary>
        /// True only while ProjectedAsViewModel rebuilds saved variations. The selection handlers
        /// return early while it is set, so restoring state does not rebuild mappings halfway
        /// through.
        /// </summary>
        private bool _projetando;

        /// <summary>
        /// Filters that must be filled before charts are listed or created, compared against
        /// upper-cased attribute ids.
        /// </summary>
        private static readonly string[] FiltrosObrigatorios = new[] { "GENDER", "BRAND" };

        /// <summary>
        /// Set from the category attributes when any of them flags a size chart. It gates the chart
        /// column, the create command, Valid and the chart pendency.
        /// </summary>
        private bool _exigeTabelaMedidas;
        /// <summary>
        /// Domain resolved from category and title in CarregarTabelasMedida. The create command
        /// stays disabled while it is empty.
        /// </summary>
        private string _dominio = string.Empty;
        /// <summary>
        /// Size chart technical sheet for the current domain and filters. It is reset to an empty
        /// instance whenever charts are cleared.
        /// </summary>
        private FichaTabelaMedidas _ficha = new FichaTabelaMedidas();
        /// <summary>
        /// Generation number, incremented on each category change. Each async load captures its
        /// value and stops after any await if it no longer matches, so only the latest load writes
        /// results.
        /// </summary>
        private int _cargaCategoria;
        /// <summary>
        /// Product sale price from the registration, or the listing price when the product cannot
        /// be loaded. It is used as the starting price for new variations when syncing is on.
        /// </summary>
        private decimal _precoCadastro;
        /// <summary>
        /// Still added to Pendencies so Valid and the pendency list agree, but filtered out of
        /// PendenciasTexto because the chart selector itself shows it.
        /// </summary>
        private const string PendenciaTabelaMedidas = "Esta categoria exige tabela de medidas. Selecione a tabela no topo desta aba.";
        private string _categoriaId = string.Empty;
        /// <summary>
        /// Key of the inputs used by the last chart load. RevisarTabelasMedida compares it with the
        /// current key to skip reloads that would return the same list.
        /// </summary>
        private string _chaveTabelasMedida = string.Empty;
        /// <summary>
        /// Category attributes that allow variations. They fill both the line and column attribute
        /// lists.
        /// </summary>
        private IEnumerable<Attribute> _atributosCategoria = Enumerable.Empty<Attribute>();

        /// <summary>
        /// One item per grid cell. Each item's Alterou event is wired to VariacaoAlterada and must
        /// be unwired before the list is cleared or disposed.
        /// </summary>
        public Lista<VariacaoMercadoLivreViewModel> Variacoes { get; protected set; } = new Lista<VariacaoMercadoLivreViewModel>();
        /// <summary>
        /// One row per distinct grid size used to build a new size chart. It is rebuilt from the
        /// technical sheet by MontarTamanhosTabela.
        /// </summary>
        public Lista<TamanhoTabelaMedidasViewModel> TamanhosTabela { get; set; } = new Lista<TamanhoTabelaMedidasViewModel>();
        public Lista<Attribute> AtributosLinha { get; set; } = new Lista<Attribute>();
        public Lista<Attribute> AtributosColuna { get; set; } = new Lista<Attribute>();
        public Lista<Chart> TabelasMedida { get; set; } = new Lista<Chart>();

        /// <summary>
        /// Requires the image and category view models to exist already. The image list is shared
        /// by reference and the category attributes are read later for filters.
        /// </summary>
        public AnuncioMercadoLivreVariacaoViewModel(AnuncioDto dto, AnuncioMercadoLivreViewModel anuncioViewModel, AnuncioMercadoLivreImagensViewModel imagensViewModel, AnuncioMercadoLivreCategoriaViewModel categoriaViewModel)
            : base(dto)
        {
            ImagensAnuncio = imagensViewModel.Imagens;
            _anuncioViewModel = anuncioViewModel;
            _categoriaViewModel = categoriaViewModel;
            _anuncioViewModel.AlterouProdutoEvent += AlterouProdutoEvent;
            _anuncioViewModel.PropertyChanged += AnuncioAlterado;
            // The API client is built with the system proxy and a token fetched synchronously from
            // the service. Constructing this view model therefore performs a service call.
            _api = new MercadoLivreApi(Otus.Infraestrutura.Models.DadosSistema.ObterProxy());
            _api.SetarToken(Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IMercadoLivreModuleService, MelriRa.Application.Main.Dto.MercadosLivres.TokenDto>(service => service.ObterToken()).TokenAcesso);
            // The command's can-execute predicate needs a required chart, a known domain and at
            // least one variation.
            CriarTabelaMedidasCommand = new AsyncCommand(CriarTabelaMedidas, PodeCriarTabelaMedidas);

            // Changing the selected line or column attribute rebuilds that dimension's value
            // mapping. Picking a chart loads its rows and auto-links variations.
            AtributosLinha.WhenAlterouItemSelecionado.Subscribe(item => AtributoLinhaSelecionado(item));
            AtributosColuna.WhenAlterouItemSelecionado.Subscribe(item => AtributoColunaSelecionado(item));
            TabelasMedida.WhenAlterouItemSelecionado.Subscribe(TabelaMedidaSelecionada);

            // Builds the initial grid from the listing's current stock. Saved variations may
            // replace it later in ProjectedAsViewModel.
            CriarLinhasColunas(_anuncioViewModel.Estoque);
        }

        public Lista<ImagemAnuncioDto> ImagensAnuncio { get; private set; }

        public List<ValorVariacaoViewModel> ValoresLinha
        {
            get => GetProperty<List<ValorVariacaoViewModel>>(() => ValoresLinha);
            set => SetProperty(() => ValoresLinha, value);
        }

        public List<ValorVariacaoViewModel> ValoresColuna
        {
            get => GetProperty<List<ValorVariacaoViewModel>>(() => ValoresColuna);
            set => SetProperty(() => ValoresColuna, value);
        }

        // Uma única dimensão vira uma lista vertical de marcações, sem a grade de dupla entrada.
        public bool GradeSimples
        {
            get => GetProperty<bool>(() => GradeSimples);
            set => SetProperty(() => GradeSimples, value, () => RaisePropertiesChanged(() => ColunaVisibility, () => LinhaColumnSpan, () => ColunaWidth, () => ColunaMapeamentoWidth));
        }

        public Visibility ColunaVisibility => GradeSimples ? Visibility.Collapsed : Visibility.Visible;

        public GridLength ColunaWidth => GradeSimples ? new GridLength(0) : new GridLength(0.7, GridUnitType.Star);

        /// <summary>
        /// The mapping column is shown only when some line value needs a mapping, that is, when the
        /// chosen attribute has a closed list.
        /// </summary>
        public GridLength LinhaMapeamentoWidth => ExigeMapeamento(ValoresLinha) ? new GridLength(1.5, GridUnitType.Star) : new GridLength(0);

        public GridLength ColunaMapeamentoWidth => !GradeSimples && ExigeMapeamento(ValoresColuna) ? new GridLength(1.3, GridUnitType.Star) : new GridLength(0);

        /// <summary>
        /// True when any value is not free text. A null list counts as empty and gives false.
        /// </summary>
        private static bool ExigeMapeamento(IEnumerable<ValorVariacaoViewModel> valores)
        {
            return valores.ToListEmptyWhenNull().Any(x => !x.ListaLivre);
        }

        /// <summary>
        /// In a single-dimension grid the line column takes over the three grid columns left by the
        /// collapsed column parts.
        /// </summary>
        public int LinhaColumnSpan => GradeSimples ? 3 : 1;

        public string MensagemCategoria
        {
            get => GetProperty<string>(() => MensagemCategoria);
            set => SetProperty(() => MensagemCategoria, value);
        }

        public ICommand CriarTabelaMedidasCommand { get; set; }

        /// <summary>
        /// Also bound to the create button, so it matches PrecisaCriarTabelaMedidas except that it
        /// does not care whether charts already exist.
        /// </summary>
        private bool PodeCriarTabelaMedidas() => _exigeTabelaMedidas && !_dominio.IsNullOrEmpty() && Variacoes.Itens.Any();

        /// <summary>
        /// Raised by NotificarTabelaMedidas with the current value of PrecisaCriarTabelaMedidas
        /// after every chart load or clear.
        /// </summary>
        public event EventHandler<bool> AlterouNecessidadeTabelaMedidasEvent;

        // O botão fica oculto quando já existe alguma tabela.
        public bool PrecisaCriarTabelaMedidas => _exigeTabelaMedidas && !_dominio.IsNullOrEmpty() && !TabelasMedida.Itens.Any() && TamanhosTabela.Itens.Any();

        public string RotuloEquivalenciaTabela
        {
            get => GetProperty<string>(() => RotuloEquivalenciaTabela);
            set => SetProperty(() => RotuloEquivalenciaTabela, value);
        }

        public string RotuloMedidaTabela
        {
            get => GetProperty<string>(() => RotuloMedidaTabela);
            set => SetProperty(() => RotuloMedidaTabela, value);
        }

        /// <summary>
        /// Chart-related widths collapse to zero when the category needs no chart, or when the
        /// sheet asks for no equivalence or measure label.
        /// </summary>
        public GridLength TabelaMedidasColunaWidth => _exigeTabelaMedidas ? new GridLength(1.3, GridUnitType.Star) : new GridLength(0);

        public GridLength EquivalenciaTabelaWidth => !RotuloEquivalenciaTabela.IsNullOrEmpty() ? new GridLength(2.4, GridUnitType.Star) : new GridLength(0);

        public GridLength MedidaTabelaWidth => !RotuloMedidaTabela.IsNullOrEmpty() ? new GridLength(2.4, GridUnitType.Star) : new GridLength(0);

        /// <summary>
        /// Async void entry point. It stores the category id (null becomes empty) and starts a load
        /// under a new generation, which makes any load still running obsolete.
        /// </summary>
        public async void AlterouCategoria(string categoriaId)
        {
            _categoriaId = categoriaId.ToStringEmptyWhenNull();
            await CarregarAtributosCategoria(categoriaId, ++_cargaCategoria);
        }

        /// <summary>
        /// Called from outside when filters or title may have changed. It reloads charts only when
        /// a chart is required and the key differs from the last load. It reuses the current
        /// generation, so a later category change still supersedes it.
        /// </summary>
        public async void RevisarTabelasMedida()
        {
            try
            {
                if (!_exigeTabelaMedidas || ChaveTabelasMedida() == _chaveTabelasMedida)
                {
                    return;
                }

                await CarregarTabelasMedida(_cargaCategoria);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Combines category, title and each filter as id=value_id/value_name. For example,
        /// category C1, title Camiseta and gender g1/Feminino give
        /// "C1|Camiseta|GENDER=g1/Feminino". The title is included because the domain lookup uses
        /// it.
        /// </summary>
        private string ChaveTabelasMedida()
        {
            var filtros = ObterFiltrosTabelaMedidas().Select(x => $"{x.id}={x.value_id}/{x.value_name}");
            return string.Join("|", new[] { _categoriaId, _anuncioViewModel.Titulo.ToStringEmptyWhenNull() }.Concat(filtros));
        }

        /// <summary>
        /// A load is stale once another category change has incremented the counter after the load
        /// started.
        /// </summary>
        private bool CargaSuperada(int carga) => carga != _cargaCategoria;

        /// <summary>
        /// The parent's product changed, so the grid is rebuilt from the new stock and validation
        /// is refreshed.
        /// </summary>
        private void AlterouProdutoEvent(object sender, EstoqueDto estoque)
        {
            CriarLinhasColunas(estoque);
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
        }

        /// <summary>
        /// Rebuilds the variations from the stock grid while keeping Mercado Livre ids, images,
        /// chart row links and prices of matching earlier variations. The old items are
        /// unsubscribed before clearing so they stop raising validation. With no grid, the list
        /// stays empty and the mappings are rebuilt as empty.
        /// </summary>
        private void CriarLinhasColunas(EstoqueDto estoque)
        {
            var anteriores = Variacoes.Itens.ToList();
            anteriores.ForEach(x => x.Alterou -= VariacaoAlterada);
            Variacoes.Limpar();

            var produto = ObterProdutoAtualizado();
            // When a product reference exists and loads, its current sale price is preferred over
            // the listing price.
            _precoCadastro = produto == null ? _anuncioViewModel.Preco : produto.Preco.PrecoVendaVigente;
            // The freshly loaded product's stock wins over the stock passed in, but only if it is
            // a grid.
            var gradeEstoque = produto?.ProdutoEmpresa.Estoque as EstoqueGradeDto ?? estoque as EstoqueGradeDto;

            if (gradeEstoque is null || !gradeEstoque.Grades.ToListEmptyWhenNull().Any())
            {
                GradeSimples = false;
                AtualizarValoresDePara();
                return;
            }

            // Example: cells Azul/P, Azul/M and Azul/G have three distinct columns and one
            // distinct line, so linhasUnicas is true and GradeSimples is true. With a single
            // distinct column, GradeSimples is also true, but the line values stay as lines.
            var colunas = gradeEstoque.Grades.Select(g => g.Coluna.Descricao).Distinct().Count();
            var linhasUnicas = colunas > 1 && gradeEstoque.Grades.Select(g => g.Linha.Descricao).Distinct().Count() == 1;
            GradeSimples = colunas == 1 || linhasUnicas;

            foreach (var grade in gradeEstoque.Grades)
            {
                // When only the line is constant, the column value becomes the variation's line
                // and its column is left empty. The single dimension always lives in Linha.
                var linha = linhasUnicas ? grade.Coluna.Descricao : grade.Linha.Descricao;
                var coluna = linhasUnicas ? string.Empty : grade.Coluna.Descricao;
                // Matching by SKU first keeps a variation's Mercado Livre identity even if the
                // grid labels were renamed.
                var variacaoAnterior = ObterVariacaoAnterior(anteriores, grade.Estoque.Id, linha, coluna);

                Variacoes.Adicionar(new VariacaoMercadoLivreViewModel
                {
                    Id = variacaoAnterior?.Id ?? string.Empty,
                    Sku = grade.Estoque.Id,
                    Nome = grade.Coluna.Descricao.IsNullOrEmpty() ? grade.Linha.Descricao : $"{grade.Linha.Descricao} / {grade.Coluna.Descricao}",
                    CodigoBarras = grade.CodigoBarras,
                    Preco = variacaoAnterior != null && variacaoAnterior.Preco > 0 ? variacaoAnterior.Preco : PrecoInicialVariacao(),
                    QuantidadeDisponivel = grade.Estoque.Quantidade,
                    Linha = linha,
                    Coluna = coluna,
                    IdImagem = variacaoAnterior?.IdImagem ?? string.Empty,
                    UrlImagem = variacaoAnterior?.UrlImagem ?? string.Empty,
                    IdVariacaoMercadoLivre = variacaoAnterior?.IdVariacaoMercadoLivre ?? 0,
                    IdItemMercadoLivre = variacaoAnterior?.IdItemMercadoLivre ?? string.Empty,
                    Permalink = variacaoAnterior?.Permalink ?? string.Empty,
                    LinhaTabelaMedidasId = variacaoAnterior?.LinhaTabelaMedidasId ?? string.Empty
                });
            }

            // New items are subscribed only after all are added, so building the list raises no
            // per-item validation.
            Variacoes.Itens.ForEach(x => x.Alterou += VariacaoAlterada);
            AtualizarValoresDePara();
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
        }

        /// <summary>
        /// Returns null when the listing has no product reference or when the service call throws.
        /// Otherwise it returns the first product the service returns for that id.
        /// </summary>
        private ProdutoServicoEmpresaDto ObterProdutoAtualizado()
        {
            var referencia = _anuncioViewModel.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenNull();
            if (referencia.IsNullOrEmpty())
            {
                return null;
            }

            try
            {
                return Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { referencia })).ToListEmptyWhenNull().FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// SKU match wins. Failing that, it looks for the first earlier variation whose normalized
        /// line and column both equal the new ones, so "Médio " and "medio" count as equal.
        /// </summary>
        private static VariacaoMercadoLivreViewModel ObterVariacaoAnterior(List<VariacaoMercadoLivreViewModel> anteriores, string sku, string linha, string coluna)
        {
            var porSku = anteriores.FirstOrDefault(x => !x.Sku.IsNullOrEmpty() && x.Sku.Equals(sku));
            if (porSku != null)
            {
                return porSku;
            }

            return anteriores.FirstOrDefault(x => Normalizar(x.Linha).Equals(Normalizar(linha)) && Normalizar(x.Coluna).Equals(Normalizar(coluna)));
        }

        /// <summary>
        /// When not syncing with the registration, new variations start at 0 and the user must type
        /// a price.
        /// </summary>
        private decimal PrecoInicialVariacao()
        {
            return _anuncioViewModel.UtilizarInformacaoCadastroSincronismo ? _precoCadastro : 0;
        }

        /// <summary>
        /// Reacts only when the sync flag changes and is now true. Turning it off leaves prices as
        /// they are.
        /// </summary>
        private void AnuncioAlterado(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(AnuncioMercadoLivreViewModel.UtilizarInformacaoCadastroSincronismo) || !_anuncioViewModel.UtilizarInformacaoCadastroSincronismo)
            {
                return;
            }

            // Marcar a fonte atualiza os preços da grade sem exigir que a grade
            // seja recarregada só para a variação seguir o cadastro.
            var precoCadastro = _precoCadastro > 0 ? _precoCadastro : _anuncioViewModel.Preco;
            // Overwrites every variation price, including prices edited by hand, with the
            // registration price, or with the listing price when none was loaded.
            foreach (var variacao in Variacoes.Itens)
            {
                variacao.Preco = precoCadastro;
            }
        }

        /// <summary>
        /// Rows of the selected chart as id plus main-attribute value. They are the choices for
        /// each variation's chart row link.
        /// </summary>
        public List<AtributoOpcaoDto> LinhasTabela
        {
            get => GetProperty<List<AtributoOpcaoDto>>(() => LinhasTabela);
            set => SetProperty(() => LinhasTabela, value);
        }

        /// <summary>
        /// Explains why charts could not be listed. It is non-empty text that also appears as a
        /// pendency.
        /// </summary>
        public string DiagnosticoTabelaMedidas
        {
            get => GetProperty<string>(() => DiagnosticoTabelaMedidas);
            set => SetProperty(() => DiagnosticoTabelaMedidas, value);
        }

        public Visibility TabelaMedidasVisibility => TabelasMedida.Itens.Any() ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Any id other than GENDER is labelled as brand. It is only called with the two required
        /// filter ids.
        /// </summary>
        private static string DescricaoFiltro(string id) => id == "GENDER" ? "Gênero" : "Marca";

        /// <summary>
        /// Reads the category attributes whose id, upper-cased, is GENDER or BRAND, and skips those
        /// with neither a selected id nor a text value. Each one is emitted with one value, and
        /// empty strings become null. A list attribute contributes its selected option's id and
        /// text; a text attribute contributes only its text, with a null value_id.
        /// </summary>
        private List<ChartAttribute> ObterFiltrosTabelaMedidas()
        {
            return _categoriaViewModel.Atributos.Itens.ToListEmptyWhenNull()
                .Where(atributo => FiltrosObrigatorios.Contains(atributo.ValueId.ToStringEmptyWhenNull().ToUpperInvariant()))
                .Select(atributo => new { atributo.ValueId, Titulo = atributo.Titulo, Valor = ValorFiltro(atributo) })
                .Where(atributo => !atributo.Valor.Valor.IsNullOrEmpty() || !atributo.Valor.Id.IsNullOrEmpty())
                .Select(atributo => new ChartAttribute
                {
                    id = atributo.ValueId.ToUpperInvariant(),
                    name = atributo.Titulo.IsEmptyUseNull(),
                    value_id = atributo.Valor.Id.IsEmptyUseNull(),
                    value_name = atributo.Valor.Valor.IsEmptyUseNull(),
                    values = new[]
                    {
                        new ChartAttributeValue()
                        {
                            id = atributo.Valor.Id.IsEmptyUseNull(),
                            name = atributo.Valor.Valor.IsEmptyUseNull(),
                        }
                    }
                })
                .ToList();
        }

        /// <summary>
        /// Works for both attribute kinds. A list with nothing selected and a text attribute with a
        /// null value both yield empty id and text.
        /// </summary>
        private static AtributoOpcaoDto ValorFiltro(AtributoViewModel atributo)
        {
            var lista = atributo as AtributoListaViewModel;
            var texto = atributo as AtributoTextoViewModel;
            var id = lista?.Selecionado != null ? lista.Selecionado.Id.ToStringEmptyWhenNull() : string.Empty;
            var valor = lista?.Selecionado != null ? lista.Selecionado.Valor.ToStringEmptyWhenNull() : texto?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
            return new AtributoOpcaoDto() { Id = id, Valor = valor };
        }

        // Tabela nova: uma linha por tamanho, com equivalência e medida no padrão do domínio.
        private async Task CriarTabelaMedidas()
        {
            // All validation failures below show a message and return without calling the API.
            // Only confirmed requests reach the chart creation call.
            try
            {
                var filtros = ObterFiltrosTabelaMedidas();
                // Required filters are checked first, because the chart name, the request and the
                // confirmation all use them.
                var filtrosObrigatoriosFaltando = FiltrosObrigatorios.Where(x => filtros.All(f => f.id != x)).ToList();
                if (filtrosObrigatoriosFaltando.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Informe {string.Join(" e ", filtrosObrigatoriosFaltando.Select(DescricaoFiltro))} na aba Categoria antes de criar a tabela de medidas.");
                    return;
                }

                var principal = _ficha.AtributoPrincipal;

                // An empty sheet means no main size attribute was identified. The last raw sheet
                // response from the API, passed through CopiarTexto with 1500, is shown to the
                // user.
                if (_ficha.Vazia)
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foi possível identificar o atributo de tamanho na ficha técnica do Mercado Livre para este domínio." + Environment.NewLine + Environment.NewLine + "Retorno do Mercado Livre:" + Environment.NewLine + _api.UltimaFichaTabelaMedidas.CopiarTexto(1500), false, HorizontalAlignment.Left);
                    return;
                }

                var camposObrigatorios = MedidasObrigatorias().Concat(EquivalenciasObrigatorias()).ToList();
                // Only one required measure and one required equivalence per row are supported,
                // because the size grid has a single field for each. Domains needing more are sent
                // to the website.
                if (MedidasObrigatorias().Count > 1 || EquivalenciasObrigatorias().Count > 1)
                {
                    DialogoFactory.MostrarDialogoConfirma("O Mercado Livre pede mais de uma informação por tamanho para criar a tabela deste domínio:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, camposObrigatorios.Select(x => $"- {x.Nome}")) + Environment.NewLine + Environment.NewLine + "Crie a tabela pelo site do Mercado Livre e depois selecione ela aqui na lista.", false, HorizontalAlignment.Left);
                    return;
                }

                if (!TamanhosTabela.Itens.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum tamanho da grade para montar a tabela de medidas.");
                    return;
                }

                // Every size row must report itself valid. The names of incomplete sizes are
                // listed together.
                var incompletas = TamanhosTabela.Itens.Where(x => !x.Valido).Select(x => x.Tamanho).ToList();
                if (incompletas.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Informe os dados da tabela de medidas de: {string.Join(", ", incompletas)}.");
                    return;
                }

                // Measures must be unique per size for sizes that require one.
                var repetidas = MedidasRepetidas();
                if (repetidas.Any())
                {
                    var campoMedida = RotuloMedidaTabela.IsNullOrEmpty() ? "a medida" : $"'{RotuloMedidaTabela}'";
                    DialogoFactory.MostrarDialogoConfirma($"O Mercado Livre não aceita {campoMedida} repetida em mais de um tamanho da tabela:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, repetidas.Select(x => $"- {x}")) + Environment.NewLine + Environment.NewLine + "Informe um valor diferente para cada tamanho.", false, HorizontalAlignment.Left);
                    return;
                }

                // The confirmation spells out the name, domain, filters, main attribute and every
                // row, because the created chart cannot be deleted afterwards.
                var nome = MontarNomeTabela(filtros);
                var descricaoFiltros = string.Join(Environment.NewLine, filtros.Select(x => $"{DescricaoFiltro(x.id)}: {x.values.First().name}"));
                var confirmacao = $"Será criada no Mercado Livre a tabela de medidas:{Environment.NewLine}{Environment.NewLine}" +
                                  $"Nome: {nome}{Environment.NewLine}" +
                                  $"Domínio: {_dominio}{Environment.NewLine}" +
                                  $"{descricaoFiltros}{Environment.NewLine}" +
                                  $"Tamanho principal: {principal}{Environment.NewLine}" +
                                  $"Linhas:{Environment.NewLine}{string.Join(Environment.NewLine, TamanhosTabela.Itens.Select(DescricaoLinhaTabela))}{Environment.NewLine}{Environment.NewLine}" +
                                  "O Mercado Livre não permite excluir tabela de medidas, e depois de criada só o nome pode ser alterado. Confirma?";

                if (DialogoFactory.MostrarDialogoSimNao(confirmacao, false, 0, HorizontalAlignment.Left) != MessageBoxResult.Yes)
                {
                    return;
                }

                // Request built for the site id "MLB". Each grid size becomes a row of the main
                // attribute plus the optional equivalence and measure values. An empty measure
                // type is sent as null.
                var request = new ChartCreateRequest()
                {
                    names = new Dictionary<string, string>() { { "MLB", nome } },
                    domain_id = _dominio,
                    site_id = "MLB",
                    measure_type = _ficha.TipoMedida.IsEmptyUseNull(),
                    main_attribute = new ChartMainAttribute()
                    {
                        attribute = new ChartMainAttributeItem() { id = principal },
                        site_id = "MLB"
                    },
                    attributes = filtros,
                    rows = TamanhosTabela.Itens.Select(tamanho => new ChartRowRequest() { attributes = MontarAtributosLinha(principal, tamanho) }).ToList()
                };

                var criada = await _api.CriarTabelaMedidaAsync(request);
                // A missing response or an empty id is treated as failure, and nothing is stored
                // on the listing.
                if (criada is null || criada.id.IsNullOrEmpty())
                {
                    DialogoFactory.MostrarDialogoConfirma("O Mercado Livre não retornou o identificador da tabela criada.");
                    return;
                }

                // The DTO gets the new id before the reload, so CarregarTabelasMedida positions
                // the new chart. If the search does not return it yet, it is appended by hand and
                // the "no chart" diagnostic is cleared.
                Dto.TabelaMedidasId = criada.id;
                await CarregarTabelasMedida(_cargaCategoria);
                if (TabelasMedida.Itens.All(x => x.id != criada.id))
                {
                    TabelasMedida.AdicionarSemPosicionar(new[] { criada });
                    DiagnosticoTabelaMedidas = string.Empty;
                    NotificarTabelaMedidas();
                }

                // Selects the created chart whether it came from the search or was appended.
                TabelasMedida.Posicionar(x => x.id == criada.id);
            }
            catch (TabelaMedidasInvalidaException ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Left);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Groups sizes that need a measure by value. For example, P=50, M=50 and G=54 produce "50:
        /// P, M". Measures of sizes that do not need one are ignored.
        /// </summary>
        private List<string> MedidasRepetidas()
        {
            return TamanhosTabela.Itens.Where(x => x.ExigeMedida).GroupBy(x => x.Medida)
                .Where(x => x.Count() > 1)
                .Select(x => $"{x.Key.ToString(CultureInfo.InvariantCulture)}: {string.Join(", ", x.Select(tamanho => tamanho.Tamanho))}")
                .ToList();
        }

        /// <summary>
        /// The first attribute is always the main size attribute carrying the size text. The loops
        /// add at most one equivalence and one measure, because CriarTabelaMedidas has already
        /// refused sheets with more.
        /// </summary>
        private List<ChartAttribute> MontarAtributosLinha(string principal, TamanhoTabelaMedidasViewModel tamanho)
        {
            var atributos = new List<ChartAttribute>()
            {
                new ChartAttribute() { id = principal, values = new[] { new ChartAttributeValue() { name = tamanho.Tamanho } } }
            };

            foreach (var equivalencia in EquivalenciasObrigatorias())
            {
                // The equivalence is sent with its option id (null when empty) and its display
                // value.
                atributos.Add(new ChartAttribute() { id = equivalencia.Id, values = new[] { new ChartAttributeValue() { id = tamanho.Equivalencia.Id.IsEmptyUseNull(), name = tamanho.Equivalencia.Valor } } });
            }

            foreach (var medida in MedidasObrigatorias())
            {
                atributos.Add(new ChartAttribute() { id = medida.Id, values = new[] { ValorMedida(tamanho.Medida, medida.UnidadePadrao) } });
            }

            return atributos;
        }

        /// <summary>
        /// Example: 52.5 with unit "cm" gives name "52.5 cm" and number 52.5 in unit cm. With an
        /// empty unit, the name is "52.5" and the unit is null. The invariant culture keeps a dot
        /// as the decimal separator.
        /// </summary>
        private static ChartAttributeValue ValorMedida(decimal medida, string unidade)
        {
            return new ChartAttributeValue()
            {
                name = $"{medida.ToString(CultureInfo.InvariantCulture)} {unidade}".Trim(),
                Estrutura = new ChartAttributeStruct()
                {
                    number = medida,
                    unit = unidade.IsEmptyUseNull()
                }
            };
        }

        /// <summary>
        /// Required numeric row attributes with no family, or whose family equals the sheet's
        /// measure type.
        /// </summary>
        private List<AtributoFichaTabela> MedidasObrigatorias()
        {
            return _ficha.AtributosLinha.Where(x => x.Obrigatorio && x.Numerico).Where(x => x.Familia.IsNullOrEmpty() || x.Familia.Equals(_ficha.TipoMedida)).ToList();
        }

        /// <summary>
        /// Required row attributes whose values come from a list.
        /// </summary>
        private List<AtributoFichaTabela> EquivalenciasObrigatorias()
        {
            return _ficha.AtributosLinha.Where(x => x.Obrigatorio && x.Lista).ToList();
        }

        /// <summary>
        /// Example: size M with equivalence 40 and a measure of 52 in cm gives "- M / 40 / 52 cm".
        /// A missing equivalence or measure requirement drops that part.
        /// </summary>
        private string DescricaoLinhaTabela(TamanhoTabelaMedidasViewModel tamanho)
        {
            var valores = new List<string> { tamanho.Tamanho };
            if (tamanho.Equivalencia != null && !tamanho.Equivalencia.Valor.IsNullOrEmpty())
            {
                valores.Add(tamanho.Equivalencia.Valor);
            }

            var medida = MedidasObrigatorias().FirstOrDefault();
            if (medida != null)
            {
                valores.Add($"{tamanho.Medida.ToString(CultureInfo.InvariantCulture)} {medida.UnidadePadrao}".Trim());
            }

            return $"- {string.Join(" / ", valores)}";
        }

        /// <summary>
        /// A simple grid uses only the line values; otherwise line and column values are merged.
        /// Empty values are dropped and repeats are kept once, so a value seen in both dimensions
        /// appears once.
        /// </summary>
        private List<string> ObterTamanhosGrade()
        {
            if (GradeSimples)
            {
                return Variacoes.Itens.Select(x => x.Linha).Where(x => !x.IsNullOrEmpty()).Distinct().ToList();
            }

            return Variacoes.Itens.Select(x => x.Linha).Concat(Variacoes.Itens.Select(x => x.Coluna)).Where(x => !x.IsNullOrEmpty()).Distinct().ToList();
        }

        /// <summary>
        /// Rebuilds the size rows from the current grid and sheet. Values typed earlier are kept
        /// for sizes whose text matches exactly; new sizes get an equivalence option matched by
        /// normalized text and a measure of 0.
        /// </summary>
        private void MontarTamanhosTabela()
        {
            var anteriores = TamanhosTabela.Itens.ToList();
            TamanhosTabela.Limpar();

            var equivalencia = EquivalenciasObrigatorias().FirstOrDefault();
            var medida = MedidasObrigatorias().FirstOrDefault();
            RotuloEquivalenciaTabela = equivalencia is null ? string.Empty : equivalencia.Nome;
            // Example: a measure named Peito with unit cm is labelled "Peito (cm)". Without a
            // unit, only the name is used.
            RotuloMedidaTabela = medida is null ? string.Empty : medida.UnidadePadrao.IsNullOrEmpty() ? medida.Nome : $"{medida.Nome} ({medida.UnidadePadrao})";
            RaisePropertiesChanged(() => EquivalenciaTabelaWidth, () => MedidaTabelaWidth);

            var opcoes = equivalencia is null
                ? new List<AtributoOpcaoDto>()
                : equivalencia.Valores.Select(x => new AtributoOpcaoDto() { Id = x.id.ToStringEmptyWhenNull(), Valor = x.name }).ToList();

            // Every row shares the same option list, built from the sheet's single required
            // equivalence.
            var itens = ObterTamanhosGrade().Select(tamanho =>
            {
                var anterior = anteriores.FirstOrDefault(x => x.Tamanho == tamanho);

                return new TamanhoTabelaMedidasViewModel()
                {
                    Tamanho = tamanho,
                    Equivalencias = opcoes,
                    ExigeEquivalencia = equivalencia != null,
                    ExigeMedida = medida != null,
                    Equivalencia = anterior is null ? opcoes.FirstOrDefault(x => Normalizar(x.Valor) == Normalizar(tamanho)) : anterior.Equivalencia,
                    Medida = anterior is null ? 0 : anterior.Medida
                };
            }).ToList();

            TamanhosTabela.AdicionarSemPosicionar(itens);
        }

        /// <summary>
        /// Builds the name from the filter values, in order, followed by the domain with
        /// underscores turned into spaces. The joined text is passed through CopiarTexto with 60
        /// and then trimmed.
        /// </summary>
        private string MontarNomeTabela(IEnumerable<ChartAttribute> filtros)
        {
            var partes = filtros.Select(x => x.values.First().name).Where(x => !x.IsNullOrEmpty()).ToList();
            partes.Add(_dominio.Replace("_", " "));
            return string.Join(" ", partes).CopiarTexto(60).Trim();
        }

        /// <summary>
        /// Drops every chart-related state, including the load key, so a later category that needs
        /// charts always reloads.
        /// </summary>
        private void LimparTabelasMedida()
        {
            TabelasMedida.Limpar();
            TamanhosTabela.Limpar();
            LinhasTabela = new List<AtributoOpcaoDto>();
            _ficha = new FichaTabelaMedidas();
            _chaveTabelasMedida = string.Empty;
            DiagnosticoTabelaMedidas = string.Empty;
            NotificarTabelaMedidas();
        }

        /// <summary>
        /// Refreshes chart visibility, the create button, column widths and validation. It then
        /// tells listeners whether a chart must still be created.
        /// </summary>
        private void NotificarTabelaMedidas()
        {
            RaisePropertiesChanged(() => TabelaMedidasVisibility, () => PrecisaCriarTabelaMedidas, () => TabelaMedidasColunaWidth);
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
            AlterouNecessidadeTabelaMedidasEvent?.Invoke(this, PrecisaCriarTabelaMedidas);
        }

        /// <summary>
        /// Runs in order: seller id, domain, required filters, technical sheet with size rows, then
        /// the chart search. After each await, it stops if the generation is stale. Early exits set
        /// a diagnostic, and the finally block always refreshes the UI and validation.
        /// </summary>
        private async Task CarregarTabelasMedida(int carga)
        {
            try
            {
                TabelasMedida.Limpar();
                LinhasTabela = new List<AtributoOpcaoDto>();
                // The key is recorded before any await. A revision requested meanwhile with the
                // same inputs is therefore skipped.
                _chaveTabelasMedida = ChaveTabelasMedida();
                DiagnosticoTabelaMedidas = string.Empty;

                var sellerId = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IMercadoLivreModuleService, MelriRa.Application.Main.Dto.MercadosLivres.TokenDto>(service => service.ObterToken()).IdUsuario;
                // A seller id of zero or less means the token has no user, so the search cannot
                // run.
                if (sellerId <= 0)
                {
                    DiagnosticoTabelaMedidas = "Não foi possível identificar o vendedor no Mercado Livre para buscar tabelas de medidas.";
                    return;
                }

                var dominio = await _api.ObterDominioDaCategoriaAsync("MLB", _categoriaId, _anuncioViewModel.Titulo.ToStringEmptyWhenNull());
                if (CargaSuperada(carga))
                {
                    return;
                }

                // The domain is stored only when this load is still current, so a stale result
                // cannot overwrite a newer domain.
                _dominio = dominio;

                if (dominio.IsNullOrEmpty())
                {
                    DiagnosticoTabelaMedidas = "Não foi possível identificar o domínio do anúncio no Mercado Livre. Confira a categoria na aba Categoria e o título na aba Anúncio.";
                    return;
                }

                var filtros = ObterFiltrosTabelaMedidas();
                var faltantes = FiltrosObrigatorios.Where(x => filtros.All(f => f.id != x)).ToList();
                if (faltantes.Any())
                {
                    DiagnosticoTabelaMedidas = $"Informe {string.Join(" e ", faltantes.Select(DescricaoFiltro))} na aba Categoria para o Mercado Livre listar as tabelas de medidas.";
                    return;
                }

                var ficha = await _api.ObterFichaTabelaMedidasAsync(dominio, filtros);
                if (CargaSuperada(carga))
                {
                    return;
                }

                // The sheet and size rows are rebuilt before the search, so the create form is
                // ready even when the seller has no charts.
                _ficha = ficha;
                MontarTamanhosTabela();

                var tabelas = await _api.BuscarTabelasMedidaAsync(dominio, "MLB", sellerId, filtros);
                if (CargaSuperada(carga))
                {
                    return;
                }

                var lista = tabelas.ToListEmptyWhenNull();
                // An empty search sets a diagnostic that also shows up as a pendency.
                TabelasMedida.AdicionarSemPosicionar(lista);
                DiagnosticoTabelaMedidas = lista.Any() ? string.Empty : $"Nenhuma tabela de medidas encontrada para o domínio '{dominio}'. Sem ela o Mercado Livre não aceita publicar nesta categoria.";

                // Anúncio já vinculado a uma tabela precisa que ela apareça como selecionada.
                if (!Dto.TabelaMedidasId.IsNullOrEmpty())
                {
                    TabelasMedida.Posicionar(x => x.id == Dto.TabelaMedidasId);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                NotificarTabelaMedidas();
            }
        }

        /// <summary>
        /// Selecting a chart fetches its full rows. If that fetch returns null, it falls back to
        /// the summary's main attribute with no rows. Variations already linked keep their link;
        /// unlinked ones are matched by normalized line, then column, against each row's main
        /// value.
        /// </summary>
        private async void TabelaMedidaSelecionada(Chart tabela)
        {
            if (_projetando || tabela is null)
            {
                return;
            }

            try
            {
                var completa = await _api.ObterTabelaMedidaAsync(tabela.id);
                var linhas = completa is null ? new List<ChartRow>() : completa.rows.ToListEmptyWhenNull();
                var principal = completa is null ? tabela.main_attribute_id : completa.main_attribute_id;

                // Rows without an id are dropped, because a link stores the row id.
                LinhasTabela = linhas.Select(x => new AtributoOpcaoDto() { Id = x.id, Valor = x.ValorPrincipal(principal) }).Where(x => !x.Id.IsNullOrEmpty()).ToList();

                foreach (var variacao in Variacoes.Itens.Where(x => x.LinhaTabelaMedidasId.IsNullOrEmpty()))
                {
                    var equivalenciaVariacao = LinhasTabela.FirstOrDefault(x => Normalizar(x.Valor) == Normalizar(variacao.Linha)) ?? LinhasTabela.FirstOrDefault(x => Normalizar(x.Valor) == Normalizar(variacao.Coluna));
                    if (equivalenciaVariacao != null)
                    {
                        variacao.LinhaTabelaMedidasId = equivalenciaVariacao.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Validation is refreshed even after an error, because the links may have been
                // partly assigned.
                RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
            }
        }

        /// <summary>
        /// Any variation edit can change quantity, price or price spread, so ErrorMessage is
        /// refreshed along with the validation properties.
        /// </summary>
        private void VariacaoAlterada(object sender, EventArgs e)
        {
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => ErrorMessage, () => PendenciasTexto);
        }

        public string PendenciasTexto => string.Join(Environment.NewLine, Pendencies.Where(x => x != PendenciaTabelaMedidas));

        /// <summary>
        /// Fetches the category attributes. It keeps those allowing variations for both dimension
        /// lists and flags whether a chart is required. It restores the saved line and column
        /// attribute choices, rebuilds the mappings, then loads or clears charts. An empty category
        /// id only resets the list and message.
        /// </summary>
        private async Task CarregarAtributosCategoria(string categoriaId, int carga)
        {
            try
            {
                if (categoriaId.IsNullOrEmpty())
                {
                    _atributosCategoria = Enumerable.Empty<Attribute>();
                    MensagemCategoria = "Selecione a categoria do anúncio para listar os atributos de variação.";
                    return;
                }

                var atributos = (await _api.GetAsync<IEnumerable<Attribute>>($"/categories/{categoriaId}/attributes")).ToListEmptyWhenNull();
                if (CargaSuperada(carga))
                {
                    return;
                }

                // Whether a chart is required is checked over all attributes, not only those that
                // allow variations.
                _atributosCategoria = atributos.Where(x => x.PermiteVariacao).ToList();
                _exigeTabelaMedidas = atributos.Any(x => x.TabelaMedidas);
                MensagemCategoria = _atributosCategoria.Any() ? string.Empty : "Esta categoria do Mercado Livre não aceita variações.";

                // The saved ids come from the DTO and are captured before the lists are cleared
                // and refilled, then used to reposition both selections.
                var linhaSelecionada = Dto.AtributoVariacaoLinhaId;
                var colunaSelecionada = Dto.AtributoVariacaoColunaId;
                AtributosLinha.Limpar();
                AtributosColuna.Limpar();
                AtributosLinha.AdicionarSemPosicionar(_atributosCategoria);
                AtributosColuna.AdicionarSemPosicionar(_atributosCategoria);

                if (!linhaSelecionada.IsNullOrEmpty())
                {
                    AtributosLinha.Posicionar(x => x.id == linhaSelecionada);
                }

                if (!colunaSelecionada.IsNullOrEmpty())
                {
                    AtributosColuna.Posicionar(x => x.id == colunaSelecionada);
                }

                // Rebuilds the mappings from whatever is now selected, including nothing. The
                // charts are then loaded under the same generation.
                AtualizarValoresDePara();
                if (_exigeTabelaMedidas)
                {
                    await CarregarTabelasMedida(carga);
                }
                else
                {
                    LimparTabelasMedida();
                }

                RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the line mapping from the variations' line values, seeding each value from
        /// combinations saved for this attribute. It then relinks every variation to its mapping
        /// entry. A null attribute gives an empty mapping.
        /// </summary>
        private void AtributoLinhaSelecionado(Attribute atributo)
        {
            if (_projetando)
            {
                return;
            }

            ValoresLinha = CriarValoresDePara(atributo, Variacoes.Itens.Select(x => x.Linha), ObterCombinacoesSalvas(atributo));
            VincularMapeamentos();
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
            RaisePropertiesChanged(() => NomeAtributoLinha, () => NomeAtributoColuna, () => LinhaMapeamentoWidth);
        }

        /// <summary>
        /// Links each variation to the mapping entries whose grid value equals its line and its
        /// column exactly. Null mapping lists leave the links null.
        /// </summary>
        private void VincularMapeamentos()
        {
            foreach (var variacao in Variacoes.Itens)
            {
                variacao.MapeamentoLinha = ValoresLinha.ToListEmptyWhenNull().FirstOrDefault(x => x.ValorGrade == variacao.Linha);
                variacao.MapeamentoColuna = ValoresColuna.ToListEmptyWhenNull().FirstOrDefault(x => x.ValorGrade == variacao.Coluna);
            }
        }

        public string NomeAtributoLinha => AtributosLinha.ItemSelecionado != null ? $"{AtributosLinha.ItemSelecionado.name} no Mercado Livre" : "Valor no Mercado Livre";

        public string NomeAtributoColuna => AtributosColuna.ItemSelecionado != null ? $"{AtributosColuna.ItemSelecionado.name} no Mercado Livre" : "Valor no Mercado Livre";

        /// <summary>
        /// Same as the line handler, using the variations' column values.
        /// </summary>
        private void AtributoColunaSelecionado(Attribute atributo)
        {
            if (_projetando)
            {
                return;
            }

            ValoresColuna = CriarValoresDePara(atributo, Variacoes.Itens.Select(x => x.Coluna), ObterCombinacoesSalvas(atributo));
            VincularMapeamentos();
            RaisePropertiesChanged(() => Valid, () => Pendencies, () => PendenciasTexto);
            RaisePropertiesChanged(() => NomeAtributoLinha, () => NomeAtributoColuna, () => ColunaMapeamentoWidth);
        }

        /// <summary>
        /// Rebuilds both dimensions from the current selections. It is used after the grid or the
        /// attribute lists change.
        /// </summary>
        private void AtualizarValoresDePara()
        {
            AtributoLinhaSelecionado(AtributosLinha.ItemSelecionado);
            AtributoColunaSelecionado(AtributosColuna.ItemSelecionado);
        }

        /// <summary>
        /// Collects the saved combinations for one attribute, keyed by grid value. The grid value
        /// is the variation's line when the attribute is the saved line attribute, otherwise its
        /// column. The first combination seen for a value wins, and empty values are skipped.
        /// </summary>
        private Dictionary<string, CombinacaoAtributoDto> ObterCombinacoesSalvas(Attribute atributo)
        {
            var combinacoes = new Dictionary<string, CombinacaoAtributoDto>();
            if (atributo is null)
            {
                return combinacoes;
            }

            foreach (var combinacao in (Dto.Variacoes.ToListEmptyWhenNull()).SelectMany(variacao => (variacao.Combinacoes.ToListEmptyWhenNull()).Where(x => x.AtributoId == atributo.id), (variacao, combinacao) => new { variacao, combinacao }))
            {
                var valorGrade = atributo.id == Dto.AtributoVariacaoLinhaId ? combinacao.variacao.Linha : combinacao.variacao.Coluna;
                if (!valorGrade.IsNullOrEmpty() && !combinacoes.ContainsKey(valorGrade))
                {
                    combinacoes.Add(valorGrade, combinacao.combinacao);
                }
            }

            return combinacoes;
        }

        /// <summary>
        /// Produces one mapping entry per distinct non-empty grid value. For closed lists, the
        /// choice is the saved value id if it still exists among the options, else the option whose
        /// normalized text equals the grid value. Free-text attributes get no options and are
        /// marked ListaLivre.
        /// </summary>
        private static List<ValorVariacaoViewModel> CriarValoresDePara(Attribute atributo, IEnumerable<string> valoresGrade, Dictionary<string, CombinacaoAtributoDto> salvas)
        {
            if (atributo is null)
            {
                return new List<ValorVariacaoViewModel>();
            }

            var distintos = valoresGrade.ToListEmptyWhenNull().Where(x => !x.IsNullOrEmpty()).Distinct().ToList();
            var listaFechada = atributo.ListaFechada;

            // Opções fixas vêm do próprio Mercado Livre.
            var opcoes = listaFechada
                ? atributo.values.Select(x => new AtributoOpcaoDto() { Id = x.id, Valor = x.name }).ToList()
                : new List<AtributoOpcaoDto>();

            return distintos.Select(valor =>
            {
                AtributoOpcaoDto selecionada = null;

                if (salvas.TryGetValue(valor, out var combinacaoSalva) && !combinacaoSalva.ValueId.IsNullOrEmpty())
                {
                    selecionada = opcoes.FirstOrDefault(x => x.Id == combinacaoSalva.ValueId);
                }

                if (selecionada is null && listaFechada)
                {
                    selecionada = opcoes.FirstOrDefault(x => Normalizar(x.Valor) == Normalizar(valor));
                }

                return new ValorVariacaoViewModel(valor, opcoes, selecionada) { ListaLivre = !listaFechada };
            }).ToList();
        }

        /// <summary>
        /// Trims, passes the text through RemoverAcentos and lower-cases with the invariant
        /// culture; null becomes empty. This is used for every text match in the file.
        /// </summary>
        private static string Normalizar(string valor)
        {
            return valor.ToStringEmptyWhenNull().Trim().RemoverAcentos().ToLowerInvariant();
        }

        /// <summary>
        /// Restores saved variations while selection handlers are muted, then sets the grid mode.
        /// The category load starts only after the flag is cleared, so the attribute selections it
        /// restores do rebuild the mappings.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            _projetando = true;

            try
            {
                var salvas = Dto.Variacoes.ToListEmptyWhenNull();
                if (salvas.Any())
                {
                    ProjetarVariacoesSalvas(salvas);
                }

                // A single distinct column value, including the empty column of a one-dimension
                // grid, means a simple grid.
                GradeSimples = Variacoes.Itens.Select(x => x.Coluna).Distinct().Count() <= 1;
            }
            finally
            {
                _projetando = false;
            }

            AlterouCategoria(Dto.CategoriaId);
        }

        /// <summary>
        /// Replaces the grid built from stock with the saved variations, copying their Mercado
        /// Livre ids, images and chart row links unchanged.
        /// </summary>
        private void ProjetarVariacoesSalvas(IEnumerable<VariacaoDto> salvas)
        {
            Variacoes.Limpar();
            foreach (var variacao in salvas)
            {
                Variacoes.Adicionar(new VariacaoMercadoLivreViewModel
                {
                    Id = variacao.Id,
                    Sku = variacao.Sku,
                    Nome = variacao.Nome,
                    CodigoBarras = variacao.CodigoBarras,
                    Linha = variacao.Linha,
                    Coluna = variacao.Coluna,
                    Preco = variacao.Preco,
                    QuantidadeDisponivel = variacao.QuantidadeDisponivel,
                    IdImagem = variacao.IdImagem,
                    UrlImagem = variacao.UrlImagem,
                    IdVariacaoMercadoLivre = variacao.IdVariacaoMercadoLivre,
                    IdItemMercadoLivre = variacao.IdItemMercadoLivre,
                    Permalink = variacao.Permalink,
                    LinhaTabelaMedidasId = variacao.LinhaTabelaMedidasId
                });
            }

            Variacoes.Itens.ForEach(x => x.Alterou += VariacaoAlterada);
        }

        /// <summary>
        /// Writes the selected attribute ids and the selected chart id into the listing DTO (empty
        /// when nothing is selected), along with whether a chart is required. It then rebuilds the
        /// variations list with each item's attribute combinations before passing the DTO to the
        /// base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            AnuncioDto anuncioDto = (object)dto as AnuncioDto;
            var atributoLinha = AtributosLinha.ItemSelecionado;
            var atributoColuna = AtributosColuna.ItemSelecionado;
            anuncioDto.AtributoVariacaoLinhaId = atributoLinha is null ? string.Empty : atributoLinha.id;
            anuncioDto.AtributoVariacaoColunaId = atributoColuna is null ? string.Empty : atributoColuna.id;
            anuncioDto.TabelaMedidasId = TabelasMedida.ItemSelecionado is null ? string.Empty : TabelasMedida.ItemSelecionado.id;
            anuncioDto.ExigeTabelaMedidas = _exigeTabelaMedidas;
            anuncioDto.Variacoes = Variacoes.Itens.Select(variacao => new VariacaoDto()
            {
                Id = variacao.Id,
                Sku = variacao.Sku,
                Nome = variacao.Nome,
                CodigoBarras = variacao.CodigoBarras,
                Linha = variacao.Linha,
                Coluna = variacao.Coluna,
                Preco = variacao.Preco,
                QuantidadeDisponivel = variacao.QuantidadeDisponivel,
                IdImagem = variacao.IdImagem.ToStringEmptyWhenNull(),
                UrlImagem = variacao.UrlImagem.ToStringEmptyWhenNull(),
                IdVariacaoMercadoLivre = variacao.IdVariacaoMercadoLivre,
                IdItemMercadoLivre = variacao.IdItemMercadoLivre.ToStringEmptyWhenNull(),
                Permalink = variacao.Permalink.ToStringEmptyWhenNull(),
                LinhaTabelaMedidasId = variacao.LinhaTabelaMedidasId.ToStringEmptyWhenNull(),
                Combinacoes = MontarCombinacoes(variacao, atributoLinha, atributoColuna)
            }).ToList();
            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// Adds the line combination when both a line attribute and a mapping entry for the
        /// variation's line exist. A simple grid stops there; otherwise the column combination is
        /// added in the same way. The values sent are whatever the mapping entry reports.
        /// </summary>
        private IEnumerable<CombinacaoAtributoDto> MontarCombinacoes(VariacaoMercadoLivreViewModel variacao, Attribute atributoLinha, Attribute atributoColuna)
        {
            var combinacoes = new List<CombinacaoAtributoDto>();
            var valorLinha = ValoresLinha.ToListEmptyWhenNull().FirstOrDefault(x => x.ValorGrade == variacao.Linha);
            if (atributoLinha != null && valorLinha != null)
            {
                combinacoes.Add(new CombinacaoAtributoDto() { AtributoId = atributoLinha.id, AtributoNome = atributoLinha.name, ValueId = valorLinha.ValueIdEnviado, ValueName = valorLinha.ValorEnviado });
            }

            // Sem uma das dimensões da grade não há mais o que enviar do atributo correspondente:
            // a dimensão restante é que vai na combinação principal.
            if (GradeSimples)
            {
                return combinacoes;
            }

            var valorColuna = ValoresColuna.ToListEmptyWhenNull().FirstOrDefault(x => x.ValorGrade == variacao.Coluna);
            if (atributoColuna != null && valorColuna != null)
            {
                combinacoes.Add(new CombinacaoAtributoDto() { AtributoId = atributoColuna.id, AtributoNome = atributoColuna.name, ValueId = valorColuna.ValueIdEnviado, ValueName = valorColuna.ValorEnviado });
            }

            return combinacoes;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns false. No variations counts as
        /// valid. A missing column attribute is checked before comparing ids, so the id comparison
        /// never reads a null column selection.
        /// </summary>
        public override bool Valid
        {
            get
            {
                if (!Variacoes.Itens.Any())
                {
                    return true;
                }

                if (AtributosLinha.ItemSelecionado is null)
                {
                    return false;
                }

                if (!GradeSimples && AtributosColuna.ItemSelecionado is null)
                {
                    return false;
                }

                if (!GradeSimples && AtributosLinha.ItemSelecionado.id == AtributosColuna.ItemSelecionado.id)
                {
                    return false;
                }

                // The limit of 100 variations also produces a pendency with the same number.
                if (Variacoes.Itens.Count > 100)
                {
                    return false;
                }

                if (Variacoes.Itens.Any(x => !x.QuantidadeValida))
                {
                    return false;
                }

                if (Variacoes.Itens.Any(x => !x.PrecoValido))
                {
                    return false;
                }

                if (_exigeTabelaMedidas && TabelasMedida.ItemSelecionado is null)
                {
                    return false;
                }

                if (!ValoresLinha.ToListEmptyWhenNull().All(x => x.Resolvido))
                {
                    return false;
                }

                return GradeSimples || ValoresColuna.ToListEmptyWhenNull().All(x => x.Resolvido);
            }
        }

        /// <summary>
        /// Mirrors the Valid checks, but collects every message instead of stopping at the first
        /// failure. It adds two more messages: unlinked chart rows and the chart diagnostic. When
        /// the category has no variation attributes, only that message is returned.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();

                if (!Variacoes.Itens.Any())
                {
                    return pendencias.ToArray();
                }

                if (!AtributosLinha.Itens.Any())
                {
                    pendencias.Add("A categoria selecionada não aceita variações no Mercado Livre. Escolha outra categoria na aba Categoria ou publique este produto sem grade.");
                    return pendencias.ToArray();
                }

                if (AtributosLinha.ItemSelecionado is null)
                {
                    pendencias.Add("Selecione o atributo do Mercado Livre que corresponde à linha da grade.");
                }

                if (!GradeSimples && AtributosColuna.ItemSelecionado is null)
                {
                    pendencias.Add("Selecione o atributo do Mercado Livre que corresponde à coluna da grade.");
                }

                if (!GradeSimples && AtributosLinha.ItemSelecionado != null && AtributosColuna.ItemSelecionado != null && AtributosLinha.ItemSelecionado.id == AtributosColuna.ItemSelecionado.id)
                {
                    pendencias.Add("Linha e coluna não podem usar o mesmo atributo do Mercado Livre.");
                }

                if (Variacoes.Itens.Count > 100)
                {
                    pendencias.Add("O Mercado Livre permite no máximo 100 variações por anúncio.");
                }

                var semEstoque = Variacoes.Itens.Where(x => !x.QuantidadeValida).Select(x => x.Nome).ToList();
                if (semEstoque.Any())
                {
                    pendencias.Add($"O Mercado Livre não aceita variação com estoque zerado. Informe a quantidade de: {string.Join(", ", semEstoque)}.");
                }

                var semPreco = Variacoes.Itens.Where(x => !x.PrecoValido).Select(x => x.Nome).ToList();
                if (semPreco.Any())
                {
                    pendencias.Add($"Informe o preço de: {string.Join(", ", semPreco)}.");
                }

                if (_exigeTabelaMedidas && TabelasMedida.ItemSelecionado is null)
                {
                    pendencias.Add(PendenciaTabelaMedidas);
                }

                // Linking to chart rows is demanded only once a chart is both listed and selected.
                if (TabelasMedida.Itens.Any() && TabelasMedida.ItemSelecionado != null && Variacoes.Itens.Any(x => x.LinhaTabelaMedidasId.IsNullOrEmpty()))
                {
                    pendencias.Add("Relacione todas as variações com uma linha da tabela de medidas.");
                }

                if (!DiagnosticoTabelaMedidas.IsNullOrEmpty())
                {
                    pendencias.Add(DiagnosticoTabelaMedidas);
                }

                // Unresolved line values are always reported. Column values are added only for
                // two-dimension grids, and names repeated in both lists are listed once.
                var valoresSemMapeamento = ValoresLinha.ToListEmptyWhenNull().Where(x => !x.Resolvido).Select(x => x.ValorGrade).ToList();
                if (!GradeSimples)
                {
                    // Com uma dimensão só a coluna não existe na interface.
                    valoresSemMapeamento.AddRange(ValoresColuna.ToListEmptyWhenNull().Where(x => !x.Resolvido).Select(x => x.ValorGrade));
                }

                if (valoresSemMapeamento.Any())
                {
                    pendencias.Add($"Relacione com o Mercado Livre: {string.Join(", ", valoresSemMapeamento.Distinct())}.");
                }

                return pendencias.ToArray();
            }
        }

        /// <summary>
        /// Shows a warning as soon as the variations hold more than one distinct price. An empty or
        /// uniform grid gives an empty message.
        /// </summary>
        public string ErrorMessage => Variacoes.Itens.DistinctBy(x => x.Preco).Count() > 1 ? "O Mercado Livre exibe e cobra o maior preço quando as variações têm preços diferentes, a não ser que o vendedor esteja habilitado em Preço por Variação." : string.Empty;

        /// <summary>
        /// Unsubscribes from the parent and from every variation before disposing the lists.
        /// Otherwise the parent's events would keep this view model alive and reacting.
        /// </summary>
        public override void Dispose()
        {
            _anuncioViewModel.AlterouProdutoEvent -= AlterouProdutoEvent;
            _anuncioViewModel.PropertyChanged -= AnuncioAlterado;
            Variacoes.Itens.ForEach(x => x.Alterou -= VariacaoAlterada);
            Variacoes.Dispose();
            TamanhosTabela.Dispose();
            AtributosLinha.Dispose();
            AtributosColuna.Dispose();
            base.Dispose();
        }
    }
}
