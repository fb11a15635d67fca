/*
 * Drives a cascading picker of marketplace categories, up to eight levels deep, and builds the
 * attribute editors for the chosen category of an ad. The root level is loaded from the remote
 * API. Picking an item at any level records it as the current category, loads its children into
 * the next level and reloads the category's required attributes. The constructor wires each
 * level's selection stream to its handler and keeps the subscriptions, so Dispose can release
 * them. Category, id and attributes are copied in from the DTO in ProjectedAsViewModel and written
 * back to it in AtualizarDto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.DependencyInjection;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias;
using Attribute = MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias.Attribute;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreCategoriaViewModel : ViewModelDtoBase<AnuncioDto>
    {
        #region Propriedades
        /// <summary>
        /// Client for the remote categories API. It is created and given an access token once, in
        /// the constructor, and shared by every request below.
        /// </summary>
        private readonly MercadoLivreApi _api;

        private readonly bool _projetando;

        public event EventHandler<string> AlterouCategoriaEvent;
        #endregion

        #region Propriedades
        /// <summary>
        /// Holds the selection subscriptions made in the constructor, so DesassinarEventos can
        /// dispose them together.
        /// </summary>
        private readonly IList<IDisposable> _disposables = new List<IDisposable>();

        /// <summary>
        /// Root categories of the site. Each later level holds the children of the item selected
        /// one level above, filled by that level's handler.
        /// </summary>
        public Lista<Category> CategoriasNivel0 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel1 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel2 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel3 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel4 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel5 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel6 { get; set; } = new Lista<Category>();

        public Lista<Category> CategoriasNivel7 { get; set; } = new Lista<Category>();


        /// <summary>
        /// Attribute editors shown for the current category. They are filled either from the DTO in
        /// ProjectAtributos or from the API in ObterAtributosCategoria.
        /// </summary>
        public Lista<AtributoViewModel> Atributos { get; set; } = new Lista<AtributoViewModel>();
        #endregion

        /// <summary>
        /// The token is fetched with a synchronous service call here, so building the view model
        /// blocks until the token arrives or the call throws.
        /// </summary>
        public AnuncioMercadoLivreCategoriaViewModel(AnuncioDto dto) : base(dto)
        {
            _api = new MercadoLivreApi(DadosSistema.ObterProxy());

            _api.SetarToken(
                DadosSistema.GetService()
                .Canal<IMercadoLivreModuleService, TokenDto>(service => service.ObterToken()).TokenAcesso
                );

            // Each level gets its own handler. The disposable returned by Subscribe is stored, so
            // the handler stops running once Dispose calls DesassinarEventos.
            _disposables.Add(CategoriasNivel0.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel0AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel1.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel1AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel2.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel2AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel3.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel3AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel4.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel4AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel5.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel5AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel6.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel6AlterouItemSelecionado(itemSelecionado);
            }));

            _disposables.Add(CategoriasNivel7.WhenAlterouItemSelecionado.Subscribe(async itemSelecionado =>
            {
                await CategoriasNivel7AlterouItemSelecionado(itemSelecionado);
            }));
             // The command runs AlterarCategoria and is enabled only while PodeAlterarCategoria
             // returns true.
             AlterarCategoriaCommand = new AsyncCommand(AlterarCategoria, PodeAlterarCategoria);
        }

        /// <summary>
        /// Reads the value stored on the DTO, not the bound CategoriaDescricao property. The
        /// command therefore stays enabled only when the ad already had a category when it was
        /// loaded.
        /// </summary>
        bool PodeAlterarCategoria()
        {
            return !string.IsNullOrEmpty(Dto.CategoriaDescricao);
        }	

        /// <summary>
        /// Announces an empty category id first, so listeners see the current choice cleared, then
        /// reloads the root list. A failed load is reported to the user and not rethrown.
        /// </summary>
        async Task AlterarCategoria()
        {
            OnAlterouCategoriaEvent(String.Empty);
            await ListarCategoriasNivel0().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
            return;
        }

        /// <summary>
        /// Validation marks an empty or null description as missing, with the message shown to the
        /// user.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Categoria' é obrigatório.")]
        public string CategoriaDescricao
        {
            get { return GetProperty(() => CategoriaDescricao); }
            set { SetProperty(() => CategoriaDescricao, value); }
        }


        /// <summary>
        /// Id of the deepest category picked so far. Every level handler overwrites it together
        /// with CategoriaDescricao.
        /// </summary>
        public string CategoriaId
        {
            get { return GetProperty(() => CategoriaId); }
            set { SetProperty(() => CategoriaId, value); }
        }

        /// <summary>
        /// Copies the stored category and attributes into the view model. The root list is fetched
        /// only when the ad has no category description yet, so an ad with a saved category shows
        /// its saved attributes until AlterarCategoria is run.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            CategoriaDescricao = Dto.CategoriaDescricao;
            CategoriaId = Dto.CategoriaId;
            ProjectAtributos();

            if (string.IsNullOrEmpty(CategoriaDescricao))
            {
                await ListarCategoriasNivel0().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds one editor per DTO attribute. A failure on one attribute, including the
        /// NotSupportedException from ObterTipoAtributo, is shown to the user, and the loop goes on
        /// with the rest.
        /// </summary>
        void ProjectAtributos()
        {
            foreach (var atributo in Dto.Atributos)
            {
                try
                {
                    var factory = AtributoFactory
                       .Init()
                       .SetarTipo(ObterTipoAtributo(atributo))
                       .SetarTitulo(atributo.Titulo)
                       .SetarValueId(atributo.Id);

                    atributo.ToDo<AtributoTextoDto>(texto =>
                    {
                        factory = factory.SetarValor(texto.Valor);
                    });

                    atributo.ToDo<AtributoInteiroDto>(numerico =>
                    {
                        factory = factory.SetarValor(numerico.Valor);
                    });

                    atributo.ToDo<AtributoBoleanoDto>(boleano =>
                    {
                        factory = factory.SetarValor(boleano.Valor);
                    });

                    atributo.ToDo<AtributoUnidadeDto>(unidade =>
                    {
                        // SetarValor is called twice here: first with the selected unit option,
                        // then with the numeric value.
                        factory = factory
                        .SetarUnidades(unidade.Opcoes)
                        .SetarValor(unidade.OpcaoSelecionada)
                        .SetarValor(unidade.Valor);
                    });

                    // The list block runs only when the runtime type is exactly AtributoListaDto,
                    // so options are not applied to any other attribute type.
                    if (atributo.IsExactlyObject<AtributoListaDto>())
                    {
                        atributo.ToDo<AtributoListaDto>(lista =>
                        {
                            factory = factory.SetarOpcoes(lista.Opcoes).SetarValor(lista.OpcaoSelecionada);
                        });
                    }

                    Atributos.Adicionar(factory.Criar());
                }
                catch (Exception ex)
                {

                    HelperException.ShowLastException(ex);
                }
            }

        }

        /// <summary>
        /// Maps the DTO kind to the API's value-type string. The checks run in a fixed order and
        /// the first match wins, so reordering them changes the result for any type that passes
        /// more than one check. Any other kind throws NotSupportedException.
        /// </summary>
        private string ObterTipoAtributo(AtributoDto atributo)
        {
            if (atributo.Is<AtributoTextoDto>())
            {
                return Attribute.type_string;
            }

            if (atributo.Is<AtributoBoleanoDto>())
            {
                return Attribute.type_boolean;
            }

            if (atributo.Is<AtributoInteiroDto>())
            {
                return Attribute.type_number;
            }

            if (atributo.Is<AtributoUnidadeDto>())
            {
                return Attribute.type_number_unit;
            }

            if (atributo.Is<AtributoListaDto>())
            {
                return Attribute.type_list;
            }

            throw new NotSupportedException();
        }


        /// <summary>
        /// Writes the category and the current editors back into the ad. The incoming dto is read
        /// with an as-cast to AnuncioDto before the base update runs on it.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var anuncio = dto as AnuncioDto;

            anuncio.CategoriaDescricao = CategoriaDescricao;
            anuncio.CategoriaId = CategoriaId;
            // Each editor is converted back with ObterDto, and the result goes through
            // ToListEmptyWhenNull before it is assigned.
            anuncio.Atributos = Atributos.Itens.Select(atributo => atributo.ObterDto()).ToListEmptyWhenNull();

            base.AtualizarDto(ref anuncio);
        }

        private async Task ListarCategoriasNivel0()
        {
            // Fetches the top-level categories for site MLB from the API and fills level 0 with
            // them. Any error propagates to the caller's ContinueWith.
            CategoriasNivel0.AdicionarSemPosicionar(await _api.GetAsync<IEnumerable<Category>>("/sites/MLB/categories"));
        }

        /// <summary>
        /// Clears levels 1 to 3 before loading the new children, so items left over from a previous
        /// branch are not shown under the new root.
        /// </summary>
        private async Task CategoriasNivel0AlterouItemSelecionado(Category category)
        {
            CategoriasNivel1.Limpar();
            CategoriasNivel2.Limpar();
            CategoriasNivel3.Limpar();

            // The chosen category becomes the current one at once, even before its children load.
            // Picking at a deeper level overwrites it again.
            CategoriaDescricao = category.name;
            CategoriaId = category.id;

            // Loads the children of the chosen category into the next level. Any error is
            // swallowed, so after a failed request the next level stays as the clearing above left
            // it.
            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel1.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }


            // Attribute loading runs after the child list is filled. A faulted task is shown to
            // the user instead of being rethrown.
            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Same flow as level 0, one step deeper. Only levels 2 and 3 are cleared before the
        /// children go into level 2.
        /// </summary>
        private async Task CategoriasNivel1AlterouItemSelecionado(Category category)
        {
            CategoriasNivel2.Limpar();
            CategoriasNivel3.Limpar();


            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel2.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Same flow one step deeper. Only level 3 is cleared before the children are loaded into
        /// it.
        /// </summary>
        private async Task CategoriasNivel2AlterouItemSelecionado(Category category)
        {
            CategoriasNivel3.Limpar();

            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel3.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// From this level on, no list is cleared before the children are added. The children of
        /// the pick go into level 4.
        /// </summary>
        private async Task CategoriasNivel3AlterouItemSelecionado(Category category)
        {
            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel4.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Same as level 3: records the pick, adds its children to level 5 and reloads its
        /// attributes.
        /// </summary>
        private async Task CategoriasNivel4AlterouItemSelecionado(Category category)
        {
            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel5.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Same as level 3: records the pick, adds its children to level 6 and reloads its
        /// attributes.
        /// </summary>
        private async Task CategoriasNivel5AlterouItemSelecionado(Category category)
        {
            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel6.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }


            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Same as level 3: records the pick, adds its children to level 7 and reloads its
        /// attributes.
        /// </summary>
        private async Task CategoriasNivel6AlterouItemSelecionado(Category category)
        {
            CategoriaDescricao = category.name;
            CategoriaId = category.id;


            try
            {
                var listCategories = await _api.GetAsync<ListCategories>($"/categories/{category.id}");

                CategoriasNivel7.AdicionarSemPosicionar(listCategories.children_categories);
            }
            catch (Exception) { }

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Level 7 is the deepest level, so there is no child request. It only records the pick and
        /// reloads its attributes.
        /// </summary>
        private async Task CategoriasNivel7AlterouItemSelecionado(Category category)
        {
            CategoriaDescricao = category.name;
            CategoriaId = category.id;

            await ObterAtributosCategoria(category).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }


        /// <summary>
        /// Raises AlterouCategoriaEvent with the new id before any request is made. It then fetches
        /// the category's attributes and keeps only the required ones as editors.
        /// </summary>
        private async Task ObterAtributosCategoria(Category itemSeleciondo)
        {
            try
            {
                OnAlterouCategoriaEvent(itemSeleciondo.id);

                var attributes = await _api.GetAsync<IEnumerable<Attribute>>($"/categories/{itemSeleciondo.id}/attributes");

                // The existing editors are cleared only when the API returns at least one
                // attribute. An empty answer leaves the previous category's editors in place.
                if (attributes.Any())
                {
                    this.Atributos.Limpar();

                    // Options and allowed units are mapped into AtributoOpcaoDto id/name pairs,
                    // with a missing list treated as empty. An attribute whose editor can't be
                    // built is skipped silently, and the rest are still added.
                    foreach (var attr in attributes.Where(attr => attr.Required))
                    {
                        try
                        {
                            this.Atributos.Adicionar(AtributoFactory.Init()
                                                                .SetarValueId(attr.id)
                                                                .SetarTipo(attr.value_type)
                                                                .SetarTitulo(attr.name)
                                                                .SetarOpcoes(attr.values.ToListEmptyWhenNull().Select(value => new AtributoOpcaoDto() { Id = value.id, Valor = value.name }))
                                                                .SetarUnidades(attr.allowed_units.ToListEmptyWhenNull().Select(value => new AtributoOpcaoDto() { Id = value.id, Valor = value.name }))
                                                                .SetarRequired(attr.Required)
                                                                .Criar());

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The category lists and the attribute list are disposed first. Then the selection
        /// subscriptions are released, and the base view model is disposed last.
        /// </summary>
        public override void Dispose()
        {
            CategoriasNivel0.Dispose();
            CategoriasNivel1.Dispose();
            CategoriasNivel2.Dispose();
            CategoriasNivel3.Dispose();
            CategoriasNivel4.Dispose();
            CategoriasNivel5.Dispose();
            CategoriasNivel6.Dispose();
            CategoriasNivel7.Dispose();
            Atributos.Dispose();

            DesassinarEventos();
            base.Dispose();
        }

        /// <summary>
        /// Disposes every stored subscription and empties the list, so a second call has nothing
        /// left to dispose.
        /// </summary>
        private void DesassinarEventos()
        {
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }

            _disposables.Clear();
        }

        public ICommand AlterarCategoriaCommand { get; set; }

        /// <summary>
        /// Raises AlterouCategoriaEvent with the category id, or with an empty string when the
        /// choice is reset. It does nothing when no listener is attached.
        /// </summary>
        protected virtual void OnAlterouCategoriaEvent(string e)
        {
            AlterouCategoriaEvent?.Invoke(this, e);
        }
    }
}
