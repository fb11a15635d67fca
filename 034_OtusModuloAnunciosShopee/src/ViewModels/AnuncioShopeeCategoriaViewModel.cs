/*
 * Lets the user pick a marketplace category for an AnuncioDto through up to five cascading level
 * lists, then loads the brands, attributes and size-chart options for the chosen leaf and writes
 * the choices back to the DTO. The constructor subscribes to the selection stream of each level
 * list. Each level handler clears the deeper levels and either fills the next level from the
 * cached Categorias list or, when the category has no children, records it and starts
 * ObterMarcaAtributos. ProjectedAsViewModel loads the root categories and rebuilds the saved
 * category path. The _descartado flag is checked after awaits so that loads finishing after
 * Dispose stop touching state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Atributos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Categorias;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Marcas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.TabelasMedidas;
using Microsoft.Win32;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AnunciosShopee.ViewModels.Atributos;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    /// <summary>
    /// Valid and Pendencies add size-chart and attribute-limit rules on top of the base validation.
    /// </summary>
    public class AnuncioShopeeCategoriaViewModel : ViewModelDtoBase<AnuncioDto>
    {
        /// <summary>
        /// Holds the selection-stream subscriptions made in the constructor; Dispose disposes them
        /// and then clears the list.
        /// </summary>
        private readonly IList<IDisposable> _disposables = new List<IDisposable>();
        /// <summary>
        /// Set only after ObterTabelaMedidas has applied a size-chart response. While false,
        /// AtualizarDto leaves the DTO's size-chart fields as they are.
        /// </summary>
        private bool _tabelaMedidasCarregada;
        /// <summary>
        /// Set first thing in Dispose. Async methods check it after each await and return early, so
        /// work that finishes after disposal is dropped.
        /// </summary>
        private bool _descartado;
        public event EventHandler<string> AlterouCategoriaEvent;

        /// <summary>
        /// Flat list of every category from every level, linked by parent_category_id. The level
        /// lists are filled from it by filtering on the parent id.
        /// </summary>
        public List<Category> Categorias { get; set; } = new List<Category>();
        /// <summary>
        /// Level lists are filled with AdicionarSemPosicionar, so filling a level does not select
        /// anything in it by itself.
        /// </summary>
        public Lista<Category> CategoriasNivel1 { get; set; } = new Lista<Category>();
        public Lista<Category> CategoriasNivel2 { get; set; } = new Lista<Category>();
        public Lista<Category> CategoriasNivel3 { get; set; } = new Lista<Category>();
        public Lista<Category> CategoriasNivel4 { get; set; } = new Lista<Category>();
        public Lista<Category> CategoriasNivel5 { get; set; } = new Lista<Category>();
        public Lista<Brand> Marcas { get; set; } = new Lista<Brand>();
        public Lista<AtributoViewModel> Atributos { get; set; } = new Lista<AtributoViewModel>();
        public Lista<TabelaMedidasModelo> ModelosTabelaMedidas { get; set; } =
            new Lista<TabelaMedidasModelo>();
        public ICommand BuscarImagemTabelaMedidasCommand { get; set; }
        public ICommand RemoverImagemTabelaMedidasCommand { get; set; }

        public bool PossuiTabelaMedidas
        {
            get { return GetProperty(() => PossuiTabelaMedidas); }
            set { SetProperty(() => PossuiTabelaMedidas, value); }
        }

        public bool TabelaMedidasObrigatoria
        {
            get { return GetProperty(() => TabelaMedidasObrigatoria); }
            set { SetProperty(() => TabelaMedidasObrigatoria, value); }
        }

        public bool SuportaModeloTabelaMedidas
        {
            get { return GetProperty(() => SuportaModeloTabelaMedidas); }
            set { SetProperty(() => SuportaModeloTabelaMedidas, value); }
        }

        public bool SuportaImagemTabelaMedidas
        {
            get { return GetProperty(() => SuportaImagemTabelaMedidas); }
            set { SetProperty(() => SuportaImagemTabelaMedidas, value); }
        }

        public bool PossuiModelosTabelaMedidas
        {
            get { return GetProperty(() => PossuiModelosTabelaMedidas); }
            set { SetProperty(() => PossuiModelosTabelaMedidas, value); }
        }

        public bool TabelaMedidasPorModelo
        {
            get { return GetProperty(() => TabelaMedidasPorModelo); }
            set
            {
                // Model and image modes are mutually exclusive: turning one on turns the other
                // off. Turning one off does not turn the other on, so both can be off.
                SetProperty(() => TabelaMedidasPorModelo, value, () =>
                {
                    if (TabelaMedidasPorModelo)
                    {
                        TabelaMedidasPorImagem = false;
                    }
                    // Valid and Error depend on the size-chart mode through
                    // TabelaMedidasPreenchida, so they are raised again whenever the mode changes.
                    RaisePropertiesChanged(() => Valid, () => Error);
                });
            }
        }

        public bool TabelaMedidasPorImagem
        {
            get { return GetProperty(() => TabelaMedidasPorImagem); }
            set
            {
                SetProperty(() => TabelaMedidasPorImagem, value, () =>
                {
                    if (TabelaMedidasPorImagem)
                    {
                        TabelaMedidasPorModelo = false;
                    }
                    RaisePropertiesChanged(() => Valid, () => Error);
                });
            }
        }

        public string IdImagemTabelaMedidas
        {
            get { return GetProperty(() => IdImagemTabelaMedidas); }
            set { SetProperty(() => IdImagemTabelaMedidas, value); }
        }

        public string UrlImagemTabelaMedidas
        {
            get { return GetProperty(() => UrlImagemTabelaMedidas); }
            set { SetProperty(() => UrlImagemTabelaMedidas, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only values fail validation.
        /// LimparAtributos sets this to "", which makes the field fail until a leaf category is
        /// chosen.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Categoria' é obrigatório.")]
        public string CategoriaDescricao
        {
            get { return GetProperty(() => CategoriaDescricao); }
            set { SetProperty(() => CategoriaDescricao, value); }
        }

        public string CategoriaId
        {
            get { return GetProperty(() => CategoriaId); }
            set { SetProperty(() => CategoriaId, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Marca' é obrigatório.")]
        public string MarcaDescricao
        {
            get { return GetProperty(() => MarcaDescricao); }
            set { SetProperty(() => MarcaDescricao, value); }
        }

        public string MarcaId
        {
            get { return GetProperty(() => MarcaId); }
            set { SetProperty(() => MarcaId, value); }
        }

        public AnuncioShopeeCategoriaViewModel(AnuncioDto dto)
            : base(dto)
        {
            BuscarImagemTabelaMedidasCommand = new AsyncCommand(BuscarImagemTabelaMedidas);
            RemoverImagemTabelaMedidasCommand = new DelegateCommand(RemoverImagemTabelaMedidas);
            // The selected size-chart model decides whether a model-based chart counts as filled,
            // so any change to that selection raises Valid and Error again.
            _disposables.Add(ModelosTabelaMedidas.WhenAlterouItemSelecionado.Subscribe(a =>
            {
                RaisePropertiesChanged(() => Valid, () => Error);
            }));
            // The level handlers are async lambdas inside a subscription. Any exception from the
            // handler, including a rethrown brand or attribute request failure, is caught and
            // discarded here and never leaves the subscription.
            _disposables.Add(CategoriasNivel1.WhenAlterouItemSelecionado.Subscribe(
                async itemSelecionado =>
                {
                    try
                    {
                        await CategoriasNivel1AlterouItemSelecionado(itemSelecionado);
                    }
                    catch (Exception)
                    {

                    }
                }));
            _disposables.Add(CategoriasNivel2.WhenAlterouItemSelecionado.Subscribe(
                async itemSelecionado =>
                {
                    try
                    {
                        await CategoriasNivel2AlterouItemSelecionado(itemSelecionado);
                    }
                    catch (Exception)
                    {

                    }
                }));
            _disposables.Add(CategoriasNivel3.WhenAlterouItemSelecionado.Subscribe(
                async itemSelecionado =>
                {
                    try
                    {
                        await CategoriasNivel3AlterouItemSelecionado(itemSelecionado);
                    }
                    catch (System.Exception)
                    {

                    }
                }));
            _disposables.Add(CategoriasNivel4.WhenAlterouItemSelecionado.Subscribe(
               async itemSelecionado =>
               {
                   try
                   {
                       await CategoriasNivel4AlterouItemSelecionado(itemSelecionado);
                   }
                   catch (Exception)
                   {

                   }
               }));
            _disposables.Add(CategoriasNivel5.WhenAlterouItemSelecionado.Subscribe(
                async itemSelecionado =>
                {
                    try
                    {
                        await CategoriasNivel5AlterouItemSelecionado(itemSelecionado);
                    }
                    catch (Exception)
                    {

                    }
                }));
            // The brand handler only copies the selected brand's name and id into MarcaDescricao
            // and MarcaId.
            _disposables.Add(Marcas.WhenAlterouItemSelecionado.Subscribe(
               async itemSelecionado =>
               {
                   await MarcasAlterouItemSelecionado(itemSelecionado);
               }));
        }

        /// <summary>
        /// Rebuilds the selection from the DTO after the root categories are loaded. Each level is
        /// positioned in order, because a level's list is only filled once the level above it has a
        /// selection.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            await ListarCategoriasNivel1();
            // Disposal can happen while the categories are loading. Returning here keeps the view
            // model from positioning lists that have already been disposed.
            if (_descartado)
            {
                return;
            }
            if (!Dto.CategoriaId.IsNullOrEmpty())
            {
                // Builds the path from the root down to the saved category by walking parent ids
                // and inserting each one at the front. For example, saved id 300 with parent 200,
                // whose parent is 100, whose parent is 0, gives [100, 200, 300].
                List<int> ArvoreCategoria = new List<int>();
                int categoriaAtual = Dto.CategoriaId.ToInt();
                while (categoriaAtual > 0)
                {
                    ArvoreCategoria.Insert(0, categoriaAtual);
                    // An id that is not in Categorias yields 0 and ends the walk. The path then
                    // starts at that id, and the root check below fails.
                    categoriaAtual = Categorias.FirstOrDefault(x => x.category_id == categoriaAtual)?.parent_category_id ?? 0;
                }
                // The path is only applied when its first id is still a root category. If it is
                // not, the user is told the category tree changed and must pick again.
                if (CategoriasNivel1.Itens.Select(x => x.category_id).Contains(ArvoreCategoria[0]))
                {
                    CategoriasNivel1.Posicionar(x => x.category_id == ArvoreCategoria[0]);
                    // Levels 1 and 2 are positioned in every case. Levels 3 to 5 are positioned
                    // only when the path reaches that depth.
                    CategoriasNivel2.Posicionar(x => x.category_id == ArvoreCategoria[1]);
                    if (ArvoreCategoria.Count > 2)
                    {
                        CategoriasNivel3.Posicionar(x => x.category_id == ArvoreCategoria[2]);
                    }
                    if (ArvoreCategoria.Count > 3)
                    {
                        CategoriasNivel4.Posicionar(x => x.category_id == ArvoreCategoria[3]);
                    }
                    if (ArvoreCategoria.Count > 4)
                    {
                        CategoriasNivel5.Posicionar(x => x.category_id == ArvoreCategoria[4]);
                    }
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("A árvore de categorias sofreu alteração, será necessário selecionar uma nova!", false, HorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Copies the DTO's saved attribute values onto the freshly built attribute view models.
        /// Text attributes take the saved name, and list attributes select the option whose id
        /// equals the saved value id. Any exception is shown to the user instead of being rethrown.
        /// </summary>
        private void ProjectAtributos()
        {
            try
            {
                foreach (var atributo in Atributos.Itens)
                {
                    // Moves the Atributos selection onto each item in turn, so after the loop the
                    // last attribute is the selected one.
                    Atributos.ItemSelecionado = atributo;
                    // The saved attribute is found by comparing its Id with the view model's
                    // ValueId, which ObterAtributosCategoria set from the marketplace attribute
                    // id.
                    AtributoDto dtoAttr =
                        Dto.Atributos.FirstOrDefault(a => a.Id == atributo.ValueId);
                    if (atributo is AtributoListaViewModel atributoLista)
                    {
                        if (dtoAttr != null)
                        {
                            atributoLista.Opcoes.ItemSelecionado = atributoLista.Opcoes.Itens
                                .FirstOrDefault(x => x.Id == dtoAttr.ValueId);
                        }
                    }
                    else if (atributo is AtributoTextoViewModel atributoTexto)
                    {
                        if (dtoAttr != null)
                        {
                            atributoTexto.Valor = dtoAttr.ValueName;
                        }
                    }
                    else if (atributo is AtributoListaSelecionavelViewModel atributoListaSelecionavel)
                    {
                        // Multi-select options are matched against all saved attributes, not only
                        // the one with this attribute's id. An option is marked selected if any
                        // saved value id equals it, or if any saved multi-select attribute lists
                        // it among its selected options.
                        var selecionaveis =
                            Dto.Atributos.OfType<AtributoListaSelecionavelDto>().ToListEmptyWhenNull();
                        atributoListaSelecionavel.Opcoes.ToList().ForEach(x =>
                        {
                            x.Selecionado = Dto.Atributos.Any(a => a.ValueId == x.Id) ||
                                            selecionaveis.Any(a =>
                                                a.OpcoesSelecionadas.Any(o => o.Id == x.Id));
                        });
                    }
                }
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        /// <summary>
        /// Writes the category, brand and attribute choices into the DTO passed in, which is
        /// expected to be an AnuncioDto, then lets the base class apply its own updates.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            AnuncioDto anuncioDto = dto as AnuncioDto;
            anuncioDto.CategoriaDescricao = CategoriaDescricao;
            anuncioDto.CategoriaId = CategoriaId;
            // The brand id is stored as text here and converted to an int for the DTO.
            anuncioDto.IdMarca = MarcaId.ToInt();
            anuncioDto.DescricaoMarca = MarcaDescricao;
            anuncioDto.Atributos = Atributos.Itens.Select(atributo => atributo.ObterDto()).ToListEmptyWhenNull();
            // Size-chart fields are written only after a chart response was applied. If the chart
            // request failed or the category changed since, the DTO keeps its previous chart
            // values.
            if (_tabelaMedidasCarregada)
            {
                // A chart counts as chosen only when charts apply, the matching mode is on and it
                // has data. For example, model mode with model 7 selected gives
                // IdModeloTabelaMedidas 7 and clears both image fields; with nothing chosen, the
                // id becomes 0 and the image fields become empty.
                bool tabelaModelo = PossuiTabelaMedidas &&
                                    TabelaMedidasPorModelo &&
                                    ModelosTabelaMedidas.PossuiItemSelecionado;
                bool tabelaImagem = PossuiTabelaMedidas &&
                                    TabelaMedidasPorImagem &&
                                    !IdImagemTabelaMedidas.IsNullOrEmpty();
                anuncioDto.IdModeloTabelaMedidas = tabelaModelo ? ModelosTabelaMedidas.ItemSelecionado.Id : 0;
                anuncioDto.IdImagemTabelaMedidas = tabelaImagem ? IdImagemTabelaMedidas : string.Empty;
                anuncioDto.UrlImagemTabelaMedidas = tabelaImagem ? UrlImagemTabelaMedidas : string.Empty;
            }
            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// Loads categories from the local data service. When it returns none, the service
        /// refreshes the categories from the marketplace and the local data is read a second time.
        /// Root categories are those whose parent id is 0.
        /// </summary>
        private async Task ListarCategoriasNivel1()
        {
            try
            {
                var categorias = await DadosSistema.GetService()
                    .Canal(service => service.ObterCategorias());
                if (!categorias.Any())
                {
                    await DadosSistema.GetShopeeApiService().AtualizarCategoriasAsync();
                    categorias = await DadosSistema.GetService()
                        .Canal(service => service.ObterCategorias());
                }
                Categorias = CategoryShopeeService.MorfarCollection(categorias).ToList();
                CategoriasNivel1.AdicionarSemPosicionar(Categorias.Where(x => x.parent_category_id == 0));
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        /// <summary>
        /// Level 1 is never treated as a leaf: any selection fills level 2. Clearing levels 2 to 5
        /// and calling LimparAtributos first means a change at this level also resets the category,
        /// brand, attributes and size chart.
        /// </summary>
        private async Task CategoriasNivel1AlterouItemSelecionado(Category category)
        {
            CategoriasNivel2.Limpar();
            CategoriasNivel3.Limpar();
            CategoriasNivel4.Limpar();
            CategoriasNivel5.Limpar();
            LimparAtributos();
            // A null selection (the list was cleared) leaves everything below empty.
            if (category is null)
            {
                return;
            }
            CategoriasNivel2.AdicionarSemPosicionar(Categorias.Where(
                x => x.parent_category_id == category.category_id));
        }

        /// <summary>
        /// Levels 2 to 4 follow one rule: a category without children is the final choice and loads
        /// brands and attributes, while a category with children fills the next level.
        /// </summary>
        private async Task CategoriasNivel2AlterouItemSelecionado(Category category)
        {
            CategoriasNivel3.Limpar();
            CategoriasNivel4.Limpar();
            CategoriasNivel5.Limpar();
            LimparAtributos();
            if (category is null)
            {
                return;
            }
            if (!category.has_children)
            {
                CategoriaDescricao = category.display_category_name;
                CategoriaId = category.category_id.ToString();
                await ObterMarcaAtributos(category);
                return;
            }
            CategoriasNivel3.AdicionarSemPosicionar(Categorias.Where(
                x => x.parent_category_id == category.category_id));
        }

        /// <summary>
        /// Unlike levels 1 and 2, this level clears attributes, brands and size chart but leaves
        /// CategoriaDescricao and CategoriaId unchanged until a deeper leaf is chosen.
        /// </summary>
        private async Task CategoriasNivel3AlterouItemSelecionado(Category category)
        {
            CategoriasNivel4.Limpar();
            CategoriasNivel5.Limpar();
            Atributos.Limpar();
            Marcas.Limpar();
            LimparTabelaMedidas();
            if (category is null)
            {
                return;
            }
            if (!category.has_children)
            {
                CategoriaDescricao = category.display_category_name;
                CategoriaId = category.category_id.ToString();
                await ObterMarcaAtributos(category);
                return;
            }
            CategoriasNivel4.AdicionarSemPosicionar(Categorias.Where(
                x => x.parent_category_id == category.category_id));
        }

        private async Task CategoriasNivel4AlterouItemSelecionado(Category category)
        {
            CategoriasNivel5.Limpar();
            Atributos.Limpar();
            Marcas.Limpar();
            LimparTabelaMedidas();
            if (category is null)
            {
                return;
            }
            if (!category.has_children)
            {
                CategoriaDescricao = category.display_category_name;
                CategoriaId = category.category_id.ToString();
                await ObterMarcaAtributos(category);
                return;
            }
            CategoriasNivel5.AdicionarSemPosicionar(Categorias.Where(
                x => x.parent_category_id == category.category_id));
        }

        /// <summary>
        /// Level 5 is the deepest list, so its selection is taken as the final category without
        /// checking has_children.
        /// </summary>
        private async Task CategoriasNivel5AlterouItemSelecionado(Category category)
        {
            Atributos.Limpar();
            Marcas.Limpar();
            LimparTabelaMedidas();
            if (category is null)
            {
                return;
            }
            CategoriaDescricao = category.display_category_name;
            CategoriaId = category.category_id.ToString();
            await ObterMarcaAtributos(category);
        }

        /// <summary>
        /// Loads everything that depends on the chosen category, in this order: the brand list
        /// seeded with the DTO's brand, the category attributes, the saved attribute values, the
        /// size chart, and finally the full brand list. The loader is hidden in the finally block
        /// on every path out, including the early returns after disposal.
        /// </summary>
        private async Task ObterMarcaAtributos(Category category)
        {
            // Waits one second before any request. A Dispose during that wait ends the call before
            // the loader is shown.
            await Task.Delay(1000);
            if (_descartado)
            {
                return;
            }
            LoaderProcessoService.MostrarLoader("Carregando marcas...");
            try
            {
                await ObterMarcaInicial(category, Dto.IdMarca);
                if (_descartado)
                {
                    return;
                }
                await ObterAtributosCategoria(category);
                if (_descartado)
                {
                    return;
                }

                // Saved values are applied only after the attribute view models exist, because
                // ProjectAtributos matches against Atributos.Itens.
                if (Dto.Atributos.Any())
                {
                    ProjectAtributos();
                }
                // Size-chart failures are logged inside ObterTabelaMedidas and not rethrown, so
                // the full brand list still loads after them.
                await ObterTabelaMedidas(category);
                if (_descartado)
                {
                    return;
                }
                await ObterMarcas(category);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task MarcasAlterouItemSelecionado(Brand brand)
        {
            if (brand is null)
            {
                return;
            }
            MarcaDescricao = brand.display_brand_name;
            MarcaId = brand.brand_id.ToString();
        }

        /// <summary>
        /// Requests brands for the category with the DTO's brand id passed in, adds them sorted by
        /// display name and moves the selection to the first one.
        /// </summary>
        private async Task ObterMarcaInicial(Category itemSeleciondo, int marcaSelecionada)
        {
            try
            {
                if (marcaSelecionada.IsNull())
                {
                    marcaSelecionada = 0;
                }
                var listBrands = await DadosSistema.GetShopeeApiService()
                .ObterMarcaAsync(itemSeleciondo.category_id.ToString(), marcaSelecionada);
                if (_descartado)
                {
                    return;
                }
                Marcas.Adicionar(listBrands.response.brand_list.OrderBy(x => x.display_brand_name));
                Marcas.PosicionarNoPrimeiro();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // The exception is rethrown after logging, which stops ObterMarcaAtributos before
                // attributes are loaded.
                throw;
            }
        }

        /// <summary>
        /// Requests the category's full brand list after the other loads, adds it sorted by display
        /// name and moves the selection to the first entry again.
        /// </summary>
        private async Task ObterMarcas(Category itemSeleciondo)
        {
            try
            {
                var listBrands = await DadosSistema.GetShopeeApiService()
                .ObterMarcasAsync(itemSeleciondo.category_id.ToString());
                if (_descartado)
                {
                    return;
                }
                Marcas.Adicionar(listBrands.response.brand_list.OrderBy(x => x.display_brand_name));
                Marcas.PosicionarNoPrimeiro();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Builds attribute view models from the first entry of the marketplace response. When that
        /// entry has no attribute tree, the current attributes are left untouched.
        /// </summary>
        private async Task ObterAtributosCategoria(Category itemSeleciondo)
        {
            try
            {
                var listAttributes = await DadosSistema.GetShopeeApiService()
                    .ObterAtributosCategoriaAsync(itemSeleciondo.category_id.ToString());
                if (_descartado)
                {
                    return;
                }
                if (listAttributes.response.list.FirstOrDefault().attribute_tree.IsNotNull())
                {
                    Atributos.Limpar();
                    List<AtributoViewModel> listaAtributos = new List<AtributoViewModel>();
                    foreach (AtributesTree item in listAttributes.response.list
                        .FirstOrDefault().attribute_tree)
                    {
                        // Each attribute is built inside its own try, so one attribute with
                        // missing data is skipped and the others are still added.
                        try
                        {
                            listaAtributos.Add(
                                    AtributoFactory.Init()
                                        .SetarValueId(item.attribute_id.ToString())
                                        .SetarUnidade(item.attribute_value_list
                                        .FirstOrDefault().value_unit.ToStringEmptyWhenNull())
                                        .SetarTipo((TiposAtributoShopee) item.attribute_info.input_type)
                                        .SetarMaximoSelecionados(item.attribute_info.max_value_count)
                                        .SetarTitulo(item.multi_lang.FirstOrDefault().value)
                                        .SetarOpcoes(
                                            item.attribute_value_list.ToListEmptyWhenNull().Select(value =>  new AtributoOpcaoDto
                                            {
                                                Id = value.value_id.ToString(),
                                                Valor = value.multi_lang.FirstOrDefault().value,
                                                Unidade = value.value_unit.ToStringEmptyWhenNull()
                                            })
                                        ).Criar()
                                );
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Multi-select attributes report selection changes so that Valid and Error,
                    // which check the per-attribute selection limit, are raised again. Dispose
                    // removes these handlers.
                    foreach (AtributoListaSelecionavelViewModel item in listaAtributos
                        .OfType<AtributoListaSelecionavelViewModel>())
                    {
                        item.SelecaoAlterada += AtributoSelecionavelOnSelecaoAlterada;
                    }

                    // Sorted by the first word of the title only. For example, "Cor principal"
                    // sorts under "Cor" and "Material" under "Material"; titles sharing a first
                    // word have no defined order between them.
                    Atributos.Adicionar(listaAtributos.OrderBy(x => x.Titulo.Split(' ')[0]));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Resets all size-chart state, requests the category's chart support and copies its flags
        /// and sorted models. It then restores or chooses a chart mode. Failures are only logged,
        /// which leaves the state cleared and _tabelaMedidasCarregada false.
        /// </summary>
        private async Task ObterTabelaMedidas(Category category)
        {
            LimparTabelaMedidas();
            try
            {
                var tabelaMedidas = await DadosSistema.GetShopeeApiService()
                    .ObterTabelaMedidasCategoriaAsync(category.category_id.ToString());
                if (_descartado)
                {
                    return;
                }
                TabelaMedidasObrigatoria = tabelaMedidas.Obrigatoria;
                SuportaModeloTabelaMedidas = tabelaMedidas.SuportaModelo;
                SuportaImagemTabelaMedidas = tabelaMedidas.SuportaImagem;
                ModelosTabelaMedidas.AdicionarSemPosicionar(tabelaMedidas.Modelos
                    .OrderBy(x => x.Nome));
                // Numero is the item count of the model list, so zero models sets this to false.
                PossuiModelosTabelaMedidas = ModelosTabelaMedidas.Numero > 0;
                PossuiTabelaMedidas = tabelaMedidas.Suportada;
                // Marked as loaded before projecting, so AtualizarDto will from now on write the
                // chart fields that ProjectTabelaMedidas sets.
                _tabelaMedidasCarregada = true;
                ProjectTabelaMedidas();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Chooses the chart mode in priority order: the DTO's saved model if it still exists, then
        /// the DTO's saved image, then model mode, then image mode. Nothing is chosen when the
        /// category has no chart.
        /// </summary>
        private void ProjectTabelaMedidas()
        {
            if (!PossuiTabelaMedidas)
            {
                return;
            }
            if (SuportaModeloTabelaMedidas && ModelosTabelaMedidas.Existe(x =>
                    x.Id == Dto.IdModeloTabelaMedidas))
            {
                ModelosTabelaMedidas.Posicionar(x => x.Id == Dto.IdModeloTabelaMedidas);
                TabelaMedidasPorModelo = true;
                return;
            }
            if (SuportaImagemTabelaMedidas
                && !Dto.IdImagemTabelaMedidas.IsNullOrEmpty())
            {
                IdImagemTabelaMedidas = Dto.IdImagemTabelaMedidas;
                UrlImagemTabelaMedidas = Dto.UrlImagemTabelaMedidas;
                TabelaMedidasPorImagem = true;
                return;
            }
            // Model mode is chosen when models exist, or when images are not supported. For
            // example, support for both with zero models falls through to image mode, while
            // model-only support with zero models still chooses model mode with nothing to select.
            if (SuportaModeloTabelaMedidas && (PossuiModelosTabelaMedidas || !SuportaImagemTabelaMedidas))
            {
                TabelaMedidasPorModelo = true;
                return;
            }
            TabelaMedidasPorImagem = SuportaImagemTabelaMedidas;
        }

        /// <summary>
        /// Returns every size-chart flag, list and image value to its empty state. Clearing
        /// _tabelaMedidasCarregada keeps AtualizarDto from writing chart fields until a new chart
        /// response arrives.
        /// </summary>
        private void LimparTabelaMedidas()
        {
            _tabelaMedidasCarregada = false;
            PossuiTabelaMedidas = false;
            TabelaMedidasObrigatoria = false;
            SuportaModeloTabelaMedidas = false;
            SuportaImagemTabelaMedidas = false;
            PossuiModelosTabelaMedidas = false;
            TabelaMedidasPorModelo = false;
            TabelaMedidasPorImagem = false;
            ModelosTabelaMedidas.Limpar();
            // The selection is set to null explicitly after the list is emptied, so the
            // model-based check in TabelaMedidasPreenchida reads false.
            ModelosTabelaMedidas.ItemSelecionado = null;
            IdImagemTabelaMedidas = string.Empty;
            UrlImagemTabelaMedidas = string.Empty;
        }

        /// <summary>
        /// Lets the user pick one image file, uploads it through the marketplace service and stores
        /// the returned URL and an id derived from it. A cancelled dialog changes nothing.
        /// </summary>
        private async Task BuscarImagemTabelaMedidas()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Imagens|*.jpg;*.jpeg;*.png;*.webp;",
                Title = "Selecione a imagem da tabela de medidas"
            };
            if (openFileDialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando imagem da tabela de medidas...");
                string url = await DadosSistema.GetShopeeApiService()
                    .CarregarImagemAsync(openFileDialog.FileName);
                // The id is the returned URL with its fixed file-host prefix removed. A URL
                // without that prefix is kept whole as the id.
                IdImagemTabelaMedidas = url.Replace("https://cf.shopee.com.br/file/", "");
                UrlImagemTabelaMedidas = url;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
            // Reached only when the upload succeeds. An exception leaves the command after the
            // loader is hidden, so Valid and Error are not raised for it.
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        /// <summary>
        /// Clears only the image values and leaves the chosen mode as it was. A required chart in
        /// image mode becomes invalid again.
        /// </summary>
        private void RemoverImagemTabelaMedidas()
        {
            IdImagemTabelaMedidas = string.Empty;
            UrlImagemTabelaMedidas = string.Empty;
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        /// <summary>
        /// In model mode a chart is filled when a model is selected. Otherwise it is filled only in
        /// image mode with a non-empty image id; with both modes off it is never filled.
        /// </summary>
        private bool TabelaMedidasPreenchida => TabelaMedidasPorModelo ?
            ModelosTabelaMedidas.PossuiItemSelecionado :
            TabelaMedidasPorImagem && !IdImagemTabelaMedidas.IsNullOrEmpty();

        /// <summary>
        /// Fails only when the category has a chart, the chart is required and it is not filled.
        /// For example, a required chart in image mode without an uploaded image fails and adds a
        /// pendency.
        /// </summary>
        private bool TabelaMedidasValida => !PossuiTabelaMedidas ||
            !TabelaMedidasObrigatoria ||
            TabelaMedidasPreenchida;

        /// <summary>
        /// Returns nothing after disposal, so Valid and Pendencies do not read the disposed
        /// attribute list.
        /// </summary>
        private IEnumerable<AtributoListaSelecionavelViewModel> AtributosAcimaDoLimite =>
            _descartado ?
            Enumerable.Empty<AtributoListaSelecionavelViewModel>() :
            Atributos.Itens.OfType<AtributoListaSelecionavelViewModel>()
                .Where(x => x.ExcedeLimite);

        private void AtributoSelecionavelOnSelecaoAlterada(object sender, System.EventArgs e)
        {
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        /// <summary>
        /// Base validation, which includes the Required category and brand fields, must pass along
        /// with the size-chart rule, and no multi-select attribute may exceed its maximum.
        /// </summary>
        public override bool Valid => base.Valid && TabelaMedidasValida && !AtributosAcimaDoLimite.Any();

        /// <summary>
        /// Adds one message for a missing required size chart and one message per multi-select
        /// attribute above its limit to the base pendencies.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                List<string> pendencies = base.Pendencies.ToList();
                if (!TabelaMedidasValida)
                {
                    pendencies.Add(string.Format("A categoria exige tabela de medidas. " +
                        "Selecione um modelo ou envie a imagem da tabela."));
                }
                pendencies.AddRange(AtributosAcimaDoLimite.Select(x => string.Format(
                    "O atributo {0} permite no máximo {1} opções.", x.Titulo, x.MaximoSelecionados)));
                return pendencies.ToArray();
            }
        }

        /// <summary>
        /// Resets category, brand, attributes and size chart together. It is called on changes at
        /// levels 1 and 2, so their leaf results start from an empty state.
        /// </summary>
        public void LimparAtributos()
        {
            CategoriaDescricao = "";
            CategoriaId = "";
            MarcaDescricao = "";
            MarcaId = "";
            Atributos.Limpar();
            Marcas.Limpar();
            LimparTabelaMedidas();
        }

        /// <summary>
        /// Sets _descartado before anything else so that pending loads return at their next check.
        /// It then ends the subscriptions, removes the selection handlers from the attributes and
        /// disposes every list.
        /// </summary>
        public override void Dispose()
        {
            _descartado = true;
            foreach (IDisposable item in _disposables)
            {
                item.Dispose();
            }
            _disposables.Clear();
            foreach (AtributoListaSelecionavelViewModel item in Atributos.Itens
                .OfType<AtributoListaSelecionavelViewModel>())
            {
                item.SelecaoAlterada -= AtributoSelecionavelOnSelecaoAlterada;
            }
            CategoriasNivel1.Dispose();
            CategoriasNivel2.Dispose();
            CategoriasNivel3.Dispose();
            CategoriasNivel4.Dispose();
            CategoriasNivel5.Dispose();
            Atributos.Dispose();
            Marcas.Dispose();
            ModelosTabelaMedidas.Dispose();
            // A load interrupted by disposal may have shown the loader, so it is hidden here as
            // well.
            LoaderProcessoService.EsconderLoader();
            base.Dispose();
        }
        /// <summary>
        /// Raises AlterouCategoriaEvent with the given text. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        protected virtual void OnAlterouCategoriaEvent(string e)
        {
            AlterouCategoriaEvent?.Invoke(this, e);
        }
    }
}
