/*
 * Synchronizes local menus (Cardapio) with the iFood menu API. An ApiIfood client is built from
 * credentials kept in the Configuracao, and refreshed tokens are written back into that
 * configuration whenever the client raises its token-updated event. EnviarCardapios reads the
 * merchant catalog once and walks each Cardapio. It matches each one to an iFood category by
 * external code, creates or updates that category, and hands the category's items to
 * TratarProdutosMenu. Item helpers match or create products, build per-product option groups from
 * observations, and link items to categories. Every API call takes the merchant id that
 * GetMerchantId reads from the configuration.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups.Enums;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using MongoDB.Bson;
using MongoDB.Driver;

using MoreLinq;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private readonly IRepositoryRead<ObservacaoRestaurante> _observacaoRestauranteRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private readonly IRepositoryRead<IfoodOptionGroup> _ifoodOptionGroupRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroup> _ifoodOptionGroupRepositoryWrite;
        private readonly IRepositoryRead<IfoodItemEnviado> _ifoodItemEnviadoRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodItemEnviado> _ifoodItemEnviadoRepositoryWrite;
        /// <summary>
        /// Configuration snapshot passed at construction. It supplies the merchant id, and its
        /// flags are copied forward whenever the token handler rewrites the iFood settings.
        /// </summary>
        private readonly Configuracao _configuracao;
        /// <summary>
        /// Read once in the constructor. It only chooses the label prefix of the option groups
        /// built for product observations.
        /// </summary>
        private readonly bool _isRestaurante;

        /// <summary>
        /// Client created in the constructor. Its TokenAtualizadoEvent handler keeps the stored
        /// tokens current.
        /// </summary>
        private ApiIfood _ifood;

        /// <summary>
        /// The constructor dereferences configuracao.Saida.Ifood and configuracaoServidor.Geral
        /// directly, so those chains must be populated. GetCredentials validates the configuration
        /// before the client exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ApiIfoodService(IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
                               IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
                               IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead,
                               IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite,
                               IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead,
                               IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite,
                               Configuracao configuracao, ConfiguracaoServidor configuracaoServidor)
        {
            _observacaoRestauranteRepositoryRead = observacaoRestauranteRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _configuracao = configuracao;
            _isRestaurante = configuracao.Saida.Ifood.IsRestaurante.Valor;
            _ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            _ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            _ifoodItemEnviadoRepositoryRead = ifoodItemEnviadoRepositoryRead;
            _ifoodItemEnviadoRepositoryWrite = ifoodItemEnviadoRepositoryWrite;

            // Credentials come from the stored iFood settings, and the HTTP proxy comes from the
            // server configuration.
            _ifood = new ApiIfood(GetCredentials(configuracao), configuracaoServidor.Geral.ObterProxy());
            // Rebuilds the whole iFood settings group. Token fields come from the refreshed
            // credentials, while the merchant id and the three flags are copied from _configuracao
            // so they survive the replacement.
            _ifood.TokenAtualizadoEvent += (sender, credentials) =>
            {
                var configuracaoIfood = FluentFactory<GrupoConfiguracaoIfoodFactory>.Init()
                                                                                    .MerchantId(FluentFactory<TipoFactory>.Init().ParaTexto(GetMerchantId()).Criar<Texto>())
                                                                                    .AccessToken(FluentFactory<TipoFactory>.Init().ParaTexto(credentials.AccessToken).Criar<Texto>())
                                                                                    .TokenType(FluentFactory<TipoFactory>.Init().ParaTexto(credentials.TokenType).Criar<Texto>())
                                                                                    .RefreshToken(FluentFactory<TipoFactory>.Init().ParaTexto(credentials.RefreshToken).Criar<Texto>())
                                                                                    .ExpiresIn(FluentFactory<TipoFactory>.Init().ParaTexto(credentials.ExpiresIn).Criar<Texto>())
                                                                                    .TokenIssued(FluentFactory<TipoFactory>.Init().ParaData(credentials.TokenIssued).Criar<DataHora>())
                                                                                    .IsRestaurante(FluentFactory<TipoFactory>.Init().ParaBoleano(_configuracao.Saida.Ifood.IsRestaurante.Valor).Criar<Boleano>())
                                                                                    .UtilizaVariacaoItem(FluentFactory<TipoFactory>.Init().ParaBoleano(_configuracao.Saida.Ifood.UtilizaVariacaoItem.Valor).Criar<Boleano>())
                                                                                    .QueueJobs(FluentFactory<TipoFactory>.Init().ParaBoleano(_configuracao.Saida.Ifood.QueueJobs.Valor).Criar<Boleano>())
                                                                                    .Criar();

                // Replaces the Saida.Ifood field of the stored Configuracao, identified by
                // _configuracao._id, with the group built above in a single field update.
                _configuracaoRepositoryWrite.AtualizarCampo(_configuracao._id, (Configuracao x) => x.Saida.Ifood, configuracaoIfood);
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetMerchantId()
        {
            // Converts the stored MerchantId value to text, and that text is sent as the merchant
            // identifier on every iFood call in this class.
            return _configuracao.Saida.Ifood.MerchantId.Valor.ConverterParaTexto();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Credentials GetCredentials(Configuracao config)
        {
            // Validation runs first, so a configuration that fails Validar never reaches the
            // conversion or the client constructor.
            Validar(config);

            // Maps the iFood settings group onto the API's Credentials object.
            return config.Saida.Ifood.ConverterParaObjeto<Credentials>();
        }

        #region EnviarCardapios
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual async Task EnviarCardapios(IEnumerable<Cardapio> cardapios)
        {
            // The catalog is fetched once per call, and every Cardapio is matched against this
            // same snapshot.
            var ifoodCatalog = await _ifood.Menu.V1_0.MerchantsRead.GetCatalogAsync(GetMerchantId());

            await TratarCategoriasMenu(cardapios, ifoodCatalog);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task TratarCategoriasMenu(IEnumerable<Cardapio> cardapios, Catalog ifoodCatalog)
        {
            foreach (var cardapio in cardapios)
            {
                // A Cardapio is linked to an iFood category by its ObjectId string stored as
                // externalCode. If several categories share that code, the first one wins.
                var category = ifoodCatalog.categories.FirstOrDefault(x => x.externalCode == cardapio._id.ToString());

                if (category == null)
                {
                    category = new Category()
                    {
                        availability = null,
                        name = cardapio.Descricao.Valor,
                        restrictions = AdcionarObservacoesPdv(cardapio) ? new Restrictions()
                        {
                            nextCategoryIds = new List<string>(),
                            previousCategoryIds = new List<string>()
                        } : null,
                        externalCode = cardapio._id.ToString(),
                        index = ifoodCatalog.categories.Count,
                        multipleOptions = null,
                        template = CategoryTemplate.DEFAULT.ToString()
                    };

                    var createCategory = await _ifood.Menu.V1_0.MerchantsWrite.CreateCategoryAsync(GetMerchantId(), category);

                    // The server-assigned id is copied onto the local object so the rebuild and
                    // the later item calls address the created category.
                    category.id = createCategory.id;

                    _ifood.Menu.V1_0.CategoriesWrite.RebuildByCategoryAsync(GetMerchantId(), createCategory.id);
                }
                else
                {
                    // Builds a fresh Category that keeps iFood's current values but takes the name
                    // from the Cardapio description. Existing restrictions are kept and only
                    // filled in when iFood has none.
                    category = new Category()
                    {
                        availability = category.availability,
                        name = cardapio.Descricao.Valor,
                        restrictions = category.restrictions ?? (AdcionarObservacoesPdv(cardapio) ? new Restrictions()
                        {
                            nextCategoryIds = new List<string>(),
                            previousCategoryIds = new List<string>()
                        } : null),
                        visibility = category.visibility,
                        externalCode = category.externalCode,
                        index = category.index,
                        multipleOptions = category.multipleOptions,
                        template = category.template,
                        id = category.id
                    };

                    // Sends the merged category and then triggers a rebuild of it, in the same way
                    // as the creation branch.
                    _ifood.Menu.V1_0.CategoriesWrite.UpdateAllAsync(GetMerchantId(), category.id, category);

                    _ifood.Menu.V1_0.CategoriesWrite.RebuildByCategoryAsync(GetMerchantId(), category.id);
                }

                // By this point category.id is always set, whether the category was found or
                // created, so item handling can target it.
                await TratarProdutosMenu(cardapio.ItensCardapio, category);
            }
        }

        /// <summary>
        /// Creates an iFood product only when none was matched. It sends just the product ObjectId
        /// as externalCode and returns the object carrying the server id. A non-null product is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task<Product> TratarProdutosIfood(ItemCardapio itemCardapio, Product produtoIfood, ProdutoServicoEmpresa produto)
        {

            if (produtoIfood == null)
            {
                produtoIfood = new Product()
                {
                    externalCode = produto._id.ToString()
                };

                var createProduto = await _ifood.Menu.V1_0.ItemsWrite.CreateProductAsync(GetMerchantId(), produtoIfood);

                produtoIfood.id = createProduto.id;
            }

            return produtoIfood;
        }
        #endregion

        #region Execute Tasks
        /// <summary>
        /// A remote product counts as a match only when both its id equals Item2 of the item's
        /// ProdutoServico and its externalCode equals the original product code. Otherwise
        /// productRetornado is used as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task TratarProdutosIfood(Page<Product> produtosIfood, IEnumerable<ObservacaoRestaurante> observacoes, ItemCardapio itemCardapio, Product productRetornado)
        {
            var produtoIfood = produtosIfood.Collection.FirstOrDefault(x =>
            x.id == itemCardapio.ProdutoServico.Item2.Valor &&
            x.externalCode == itemCardapio.ProdutoServico.ObterCodigoProdutoServicoOriginal());

            if (produtoIfood == null)
            {
                produtoIfood = productRetornado;
            }
            else
            {
                // On a match, the server-side identity, status and timestamps are copied onto
                // productRetornado, and the id stored on the item later comes from it.
                productRetornado.id = produtoIfood.id;
                productRetornado.resourceClassName = produtoIfood.resourceClassName;
                productRetornado.status = produtoIfood.status;
                productRetornado.statusInfo = produtoIfood.statusInfo;
                productRetornado.createdAt = produtoIfood.createdAt;
                productRetornado.updatedAt = produtoIfood.updatedAt;
                productRetornado.logs = produtoIfood.logs;
            }

            // Option groups are touched only for items that carry observations, so items without
            // any leave their iFood options as they are.
            if (itemCardapio.Observacoes.Itens.Any())
            {
                // The name also serves as the lookup key in GetOptionGroup. For example, a product
                // described as Pizza gives "Adicionais DO PRODUTO {Pizza}" for restaurants and
                // "OBSERVAÇÕES DO PRODUTO {Pizza}" otherwise.
                var optionGroupController = await GetOptionGroup((_isRestaurante ? "Adicionais" : "OBSERVAÇÕES") + " DO PRODUTO {" + itemCardapio.ProdutoServico.Descricao.Valor + "}",
                                                                 itemCardapio.ProdutoServico.Item2.Valor);

                int index = 0;

                // Descending on a boolean puts additions (true) before plain observations, and
                // they receive consecutive indexes starting at 0.
                foreach (var observacao in itemCardapio.Observacoes.Itens.OrderByDescending(x => x.IsAdicional.Valor))
                {
                    // Each observation's ObservacaoRestauranteRef must match an id in observacoes.
                    // Otherwise Find yields null and the next line throws NullReferenceException.
                    var produtoObservacao = observacoes.ToList().Find(y => y._id.ToString() == observacao.ObservacaoRestauranteRef.Valor);

                    // Each option is keyed "externalObs" plus the observation id, and its price is
                    // the observation's AutoDecimal value.
                    await AdicionarOpcaoOptionGroup(optionGroupController, productRetornado, index, "externalObs" + produtoObservacao._id.ToString(), observacao.AutoDecimal.AsDecimal());

                    index++;
                }

                // Limits are set to 0 and 0 only after all options have been added.
                await AtualizarLimitesOptionGroup(optionGroupController, productRetornado, 0, 0);
            }

            // Stores the iFood product id on the local product reference so later runs can match
            // it by id.
            itemCardapio.ProdutoServico.IdRef(productRetornado.id);
        }

        /// <summary>
        /// Links an item to a category. If the category already lists any item, it calls
        /// UpdateAvailabilityAsync with the product's Item2 and the item id. If the list is empty,
        /// it calls CreateItemAsync with the product. category.items must not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task TratarCategoryIfood(Category category, ItemCardapio itemCardapio, ProdutoServicoEmpresa produtoServicoEmpresa, Product product)
        {
            if (category.items.Any())
            {
                await _ifood.Menu.V1_0.CategoriesWrite.UpdateAvailabilityAsync(
                    GetMerchantId(),
                    category.id,
                    itemCardapio.ProdutoServico.Item2.Valor,
                    itemCardapio._id.ToString());
            }
            else
            {
                await _ifood.Menu.V1_0.CategoriesWrite.CreateItemAsync(
                    GetMerchantId(),
                    category.id,
                    product);
            }
        }

        /// <summary>
        /// Reads the option group by the iFood id stored locally, then unlinks, one by one, each
        /// entry that IfoodOptionGroup.ItensInvalidos reports, using that entry's iFood id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task UnirItemIfood(IfoodOptionGroup ifoodOptionGroup)
        {
            var optionGroup = await _ifood.Menu.V1_0.OptionGroupsRead.GetOptionGroupAsync(
                GetMerchantId(),
                ifoodOptionGroup.OptionGroup.Value.id);

            var itensParaRemover = ifoodOptionGroup.ItensInvalidos();

            foreach (var item in itensParaRemover)
            {
                _ifood.Menu.V1_0.OptionGroupsWrite.UnlinkItemOptionGroupAsync(GetMerchantId(), optionGroup.id, item.IdIfood.Value);
            }
        }

        /// <summary>
        /// Resolves an option group by its display name. A locally stored group is pushed to iFood
        /// and returned. An unknown name creates a new empty group on iFood.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task<OptionGroup> GetOptionGroup(string descricaoTela, ObjectId produtoServicoEmpresaReferencia)
        {

            // Exact match on the stored DescricaoTela. When several documents share a name, the
            // first one returned is used.
            var ifoodOptionGroup = _ifoodOptionGroupRepositoryRead.Collection.Find(x => x.DescricaoTela.Valor == descricaoTela).FirstOrDefault();

            if (ifoodOptionGroup == null)
            {
                var optionGroupIfood = new OptionGroup()
                {
                    name = descricaoTela,
                    minimum = 0,
                    maximum = 0
                };
                // A new group starts with minimum and maximum 0. The limits are adjusted later
                // through AtualizarLimitesOptionGroup.
                var createOptionGroup = await _ifood.Menu.V1_0.OptionGroupsWrite.AddOptionGroupAsync(GetMerchantId(), optionGroupIfood);

                // The UpdateKey and id returned by the server are copied so later option calls can
                // address the created group.
                optionGroupIfood.UpdateKey = createOptionGroup.UpdateKey;
                optionGroupIfood.id = createOptionGroup.id;

                return optionGroupIfood;
            }
            else
            {
                // The stored OptionGroup value is sent as a full update before being returned to
                // the caller.
                _ifood.Menu.V1_0.OptionGroupsWrite.UpdateAll(GetMerchantId(), ifoodOptionGroup.OptionGroup.Value);
            }

            return ifoodOptionGroup.OptionGroup.Value;
        }
        #endregion
    }
}
