/*
 * Pushes the local quick-menu structure to iFood. EnviarMenus finds or creates the merchant's
 * DEFAULT catalog, then AdicionarAtualizarMenu walks menus, submenus and categories, building one
 * iFood Category per local category and filling it with iFood products that already exist there,
 * matched by external code. Each matched product is made available, given option groups built from
 * its predefinitions or from its optional sub-items, and sent back with AtualizarPorId before it
 * is attached to the category. Option group identities are stored locally, keyed by the referenced
 * product id, and a token-refresh handler set up in the constructor writes renewed credentials
 * back into the stored configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.DFe;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Help;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        private readonly IRepositoryRead<PredefinicaoMenuRapido> _predefinicaoMenuRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;

        private readonly IRepositoryRead<IfoodOptionGroupMenuRapido> _ifoodOptionGroupRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> _ifoodOptionGroupRepositoryWrite;

        private readonly IRepositoryRead<IfoodItemEnviado> _ifoodItemEnviadoRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodItemEnviado> _ifoodItemEnviadoRepositoryWrite;

        /// <summary>
        /// Configuration captured at construction. It supplies the merchant id on every lookup and
        /// the flag values written back on token refresh.
        /// </summary>
        private readonly Configuracao _configuracao;
        /// <summary>
        /// Read once from the configuration, so later changes to the stored flag are not seen by
        /// this instance.
        /// </summary>
        private readonly bool _isRestaurante;
        /// <summary>
        /// Client created in the constructor from the stored credentials and the server proxy.
        /// Every catalog, product and category call goes through it.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.ApiIfood _apiIfood;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ApiIfoodServiceMenu(IRepositoryRead<PredefinicaoMenuRapido> predefinicaoMenuRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead, 
            IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite, 
            Configuracao configuracao, ConfiguracaoServidor configuracaoServidor)
        {
            _predefinicaoMenuRepositoryRead = predefinicaoMenuRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _configuracao = configuracao;
            _isRestaurante = configuracao.Saida.Ifood.IsRestaurante.Valor;
            _ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            _ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            _ifoodItemEnviadoRepositoryRead = ifoodItemEnviadoRepositoryRead;
            _ifoodItemEnviadoRepositoryWrite = ifoodItemEnviadoRepositoryWrite;

            // Credentials come from Saida.Ifood of the configuration, and the proxy comes from the
            // general server settings.
            _apiIfood = new MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.ApiIfood(MontarCredenciaisIfood(configuracao), configuracaoServidor.Geral.ObterProxy());

            // Runs whenever the client reports refreshed credentials. It rebuilds the whole Ifood
            // configuration group from the new token data plus the three flags held in the
            // in-memory _configuracao. It then overwrites only the Saida.Ifood field of the stored
            // configuration, so flag values saved elsewhere after construction are replaced by
            // this snapshot.
            _apiIfood.TokenAtualizadoEvent += (sender, credentials) =>
            {
                #region Update Token no banco

                var ifood = FluentFactory<GrupoConfiguracaoIfoodFactory>.Init()
                    .New.TextoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = GetMerchantId()).Criar<Texto>())
                    .New.TextoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = credentials.access_token).Criar<Texto>())
                    .New.TextoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = credentials.type).Criar<Texto>())
                    .New.TextoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = credentials.refresh_token).Criar<Texto>())
                    .New.TextoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = credentials.client_secret).Criar<Texto>())
                    .New.DataHoraGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = credentials.expires_at).Criar<DataHora>())
                    .New.BooleanoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = _configuracao.Saida.Ifood.IsRestaurante.Valor).Criar<Boleano>())
                    .New.BooleanoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = _configuracao.Saida.Ifood.SincronizandoMenu.Valor).Criar<Boleano>())
                    .New.BooleanoGrupoConfiguracaoIfood(FluentFactory<TipoFactory>.Init().With(x => x.Value = _configuracao.Saida.Ifood.SincronizandoPedido.Valor).Criar<Boleano>())
                    .CriarIfood();

                _configuracaoRepositoryWrite.AtualizarCampo(_configuracao.ObterId(), x => x.Saida.Ifood, ifood);

                #endregion
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetMerchantId()
        {
            // Evaluated afresh on each call, including inside every catalog predicate in
            // EnviarMenus.
            return DfeIfood.ObterMerchantId(_configuracao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Credentials MontarCredenciaisIfood(Configuracao configuracao)
        {
            Ifood ifood = configuracao.Saida.Ifood;
            return DfeIfood.PegarCredenciais(ifood);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual async Task EnviarMenus(IEnumerable<MenuRapido> menus)
        {
            // Loads every catalog visible to the client. The list is filtered locally by merchant
            // and context.
            var catalogosIfood = await _apiIfood.Catalogo.Obter();

            var criadoNovoIfood = false;
            
            // A catalog counts as this merchant's only when both the merchant id and the DEFAULT
            // client context match.
            var catalogCreated = catalogosIfood.FirstOrDefault(ct => ct.MerchantId == GetMerchantId() && ct.ClientContext == "DEFAULT");
            
            if (catalogCreated == null)
            {
                // The new catalog's name carries the machine name. The returned catalog is
                // appended to the local list so the First lookup below can find it, provided it
                // carries the same merchant id and context.
                var catalogRetornado = await _apiIfood.Catalogo.Criar(new MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs.Catalog()
                {
                    MerchantId = GetMerchantId(),
                    Status = Status.AVAILABLE,
                    ClientContext = "DEFAULT",
                    CreatedAt = DateTime.Now,
                    UpdatedAt = DateTime.Now,
                    Name = "Cardapio geral - " + Environment.MachineName,
                });

                catalogosIfood.Add(catalogRetornado);
                criadoNovoIfood = true;
            }
            
            // Example: with an existing catalog and menus A (no categories), B and C, A is
            // skipped, B is sent and count becomes 1, so C is not sent. When a catalog was just
            // created, every menu is sent, empty ones included.
            var count = 0;
            foreach (var menuRapido in menus)
            {
                if (menuRapido.Categorias.Count == 0 && criadoNovoIfood == false)
                    continue;

                if (count == 0 || criadoNovoIfood == true)
                {
                    // First throws when no matching catalog is in the list.
                    var menuIfood = catalogosIfood.First(ct => ct.MerchantId == GetMerchantId() && ct.ClientContext == "DEFAULT");
                    await AdicionarAtualizarMenu(new[] { menuRapido }, menuIfood);
                    count++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task AdicionarAtualizarMenu(IEnumerable<MenuRapido> menus, Catalog ifoodCatalog)
        {
            // iFood products, company products and predefinitions are each loaded once per call
            // and shared by every item below.
            var produtosIfood = await _apiIfood.Produto.Obter();
            var produtoServicoEmpresa = SpoolManager.GetInstanceOfType<ReadRepositorio<ProdutoServicoEmpresa>>().AllLiteNotTracking().ToList();
            var predefinicoes = await _predefinicaoMenuRepositoryRead.AllAsync();

            foreach (var menu in menus)
                foreach (var subMenu in menu.SubMenus)
                {
                    foreach (var categoria in subMenu.Categorias)
                    {
                        // Index is a string concatenation, not a sum. For example, menu Ordem 1
                        // with category Ordem 12 gives "112", and so does menu Ordem 11 with
                        // category Ordem 2.
                        var category = new Category()
                        {
                            Description = new Description()
                            {
                                Default = menu.DefinicaoDisplay + " - Cat " + categoria.Ordem.ToString(),
                            },
                            ExternalCode = categoria.Id.ToString(),
                            Status = Status.AVAILABLE,
                            Products = new List<Product>(),
                            Index = (menu.Ordem.ToString()) + (categoria.Ordem.ToString())
                        };

                        foreach (var item in categoria.SelecaoItensMenuRapido)
                        {
                            // Items whose company product is not found locally are dropped from
                            // the category.
                            var produtoServico = produtoServicoEmpresa.FirstOrDefault(prd => prd.ObterId() == item.ProdutoServicoEmpresaId);

                            if (produtoServico == null)
                                continue;

                            // Only products that already exist at iFood are handled.
                            // AtualizarProduto returns null when there is no match, and the item
                            // is skipped; no product is created here.
                            var produtoIfood = produtosIfood.FirstOrDefault(p => p.ExternalCode == produtoServico.ObterId().ToString());
                            var productRetornado = await AtualizarProduto(item, produtoIfood, produtoServico);

                            if (productRetornado == null)
                                continue;

                            // PreDefinido items get option groups from their predefinitions. Every
                            // other item gets one group built from its own PreDefinido sub-items.
                            bool isOptionGroup = item.TipoItemMenuRapido == TipoItemMenuRapido.PreDefinido;

                            if (isOptionGroup)
                                await Hacking_Produto_PreDefinido(produtosIfood, predefinicoes, item, productRetornado);
                            else
                                await HackingProductVendido(produtosIfood, produtoServicoEmpresa, item, productRetornado);

                            await AdicionarProdutoCategoria(category, item, produtoServico, productRetornado);
                        }

                        // One category is created per local category, even when no product was
                        // added to it.
                        await _apiIfood.Categoria.Criar(category, ifoodCatalog.CatalogId);
                    }
                }
        }

        /// <summary>
        /// Marks the existing iFood product available, tags it with the machine name and returns
        /// the product as answered by the update call. It returns null when the product is not at
        /// iFood.
        /// </summary>
        private async Task<Product> AtualizarProduto(ItemMenuRapido itemMenuRapido, Product produtoIfood, ProdutoServicoEmpresa produto)
        {
            if (produtoIfood == null)
                return null;

            produtoIfood.Status = Status.AVAILABLE;
            produtoIfood.IntegrationCode = Environment.MachineName;

            return await _apiIfood.Produto.AtualizarPorId(produtoIfood);
        }

        private async Task Hacking_Produto_PreDefinido(Page<Product> produtosIfood, IEnumerable<PredefinicaoMenuRapido> predefinicoes, ItemMenuRapido itemMenu, Product productRetornado)
        {
            if (productRetornado == null)
                return;

            // Keeps only the predefinitions of this item's product, ordered by description. ordem
            // advances only for groups that end up with options.
            predefinicoes = predefinicoes.Where(p => p.ProdutoServicoEmpresaId == itemMenu.ProdutoServicoEmpresaId).OrderBy(x => x.Descricao).ToList();

            // All predefinition items are loaded on every call and then filtered per
            // predefinition.
            var itensPredefinicoes = SpoolManager.GetInstanceOfType<ReadRepositorio<PredefinicaoMenuRapidoItem>>().AllLiteNotTracking().ToList();
            var ordem = 0;

            foreach (var predefinicao in predefinicoes)
            {
                var itens = itensPredefinicoes.Where(i => i.PredefinicaoMenuRapidoId == predefinicao.Id).OrderBy(x => x.Descricao).ToList();

                if (!itens.Any())
                    continue;

                // The group limits are the sums over its items. For example, items with minimums 0
                // and 1 and maximums 2 and 3 give a group of min 1 and max 5.
                var somaMinimo = itens.Sum(i => i.QuantidadeMinima);
                var somaMaximo = itens.Sum(i => i.QuantidadeMaxima);

                var optionGroupObject = await GetOptionGroup(predefinicao.Descricao, predefinicao.ObterId(), ordem, TipoGrupoMenu.Normal);
                optionGroupObject.Options = new List<Product>();

                foreach (var item in itens)
                {
                    // Options are matched through the referenced product id against iFood external
                    // codes, and each option takes the price already set on that iFood product.
                    var productPredef = produtosIfood.FirstOrDefault(p => p.ExternalCode == item.ProdutoServicoEmpresaIdReferencia.ToString());

                    if (productPredef == null)
                        continue;

                    await AdicionarOpcao(optionGroupObject, productPredef, optionGroupObject.Options.Count, productPredef.ExternalCode, productPredef.Price.Value);
                }

                if (!optionGroupObject.Options.Any())
                    continue;

                await Hacking_Produto_PreDefinido(optionGroupObject, productRetornado, somaMinimo, somaMaximo, ordem);
                ordem++;
            }

            // A predefined product that ends with no option group is sent as unavailable instead
            // of being left without choices.
            if (productRetornado.RelatedOptionGroups == null || !productRetornado.RelatedOptionGroups.Any())
                productRetornado.Status = Status.UNAVAILABLE;

            await _apiIfood.Produto.AtualizarPorId(productRetornado);
        }

        private async Task HackingProductVendido(Page<Product> produtosIfood, IEnumerable<ProdutoServicoEmpresa> produtos, ItemMenuRapido itemMenu, Product productRetornado)
        {
            if (productRetornado == null)
                return;

            var produtoServico = produtos.FirstOrDefault(p => p.ObterId() == itemMenu.ProdutoServicoEmpresaId);

            if (produtoServico == null)
                return;

            // The iFood price is replaced by the local PrecoVenda1 before the update.
            productRetornado.Price.Value = produtoServico.PrecoVenda1;
            productRetornado.Status = Status.AVAILABLE;
            productRetornado.IntegrationCode = Environment.MachineName;

            // Sub-items of type PreDefinido act as add-ons of the sold product.
            var itensAdicionais = itemMenu.SelecaoItensMenuRapido.Where(t => t.TipoItemMenuRapido == TipoItemMenuRapido.PreDefinido).ToList();

            if (itensAdicionais.Count > 0)
            {
                // The group is keyed by the product's own id, so each product has a single add-on
                // group. GetOptionGroup replaces the passed text with "Opcionais" for this group
                // type.
                var optionGroupRetornado = await GetOptionGroup($"Opcionais {itemMenu.DescricaoTela}", produtoServico.ObterId(), 0, TipoGrupoMenu.ItensOpcionais);
                optionGroupRetornado.Options = new List<Product>();

                foreach (var adicional in itensAdicionais)
                {
                    var produtoAdicional = produtos.FirstOrDefault(p => p.ObterId() == adicional.ProdutoServicoEmpresaId);

                    if (produtoAdicional == null)
                        continue;

                    var produtoIfoodAdicional = produtosIfood.FirstOrDefault(p => p.ExternalCode == produtoAdicional.ObterId().ToString());

                    if (produtoIfoodAdicional == null)
                        continue;

                    await AdicionarOpcao(optionGroupRetornado, produtoIfoodAdicional, optionGroupRetornado.Options.Count, produtoIfoodAdicional.ExternalCode, produtoAdicional.PrecoVenda1);
                }

                if (optionGroupRetornado.Options.Any())
                    await Hacking_Produto_PreDefinido(optionGroupRetornado, productRetornado, 0, optionGroupRetornado.Options.Count, 0);
            }

            await _apiIfood.Produto.AtualizarPorId(productRetornado);
        }

        /// <summary>
        /// Merges a group into the product's RelatedOptionGroups by external code. A matching entry
        /// gets the new group and limits; otherwise a new entry with a fresh Guid id is appended.
        /// These limits replace the 1/1 defaults from GetOptionGroup. The product is changed only
        /// in memory, and the callers send it afterwards.
        /// </summary>
        private async Task Hacking_Produto_PreDefinido(OptionGroup optionGroup, Product product, int minimo, int maximo, int ordem)
        {
            if (product == null)
                return;
            
            if (product.RelatedOptionGroups == null)
                product.RelatedOptionGroups = new List<RelatedOptionGroup>();

            if (product.RelatedOptionGroups.Any(optionProduct => optionProduct.OptionGroup?.ExternalCode == optionGroup.ExternalCode))
            {
                var group = product.RelatedOptionGroups.First(optionProduct => optionProduct.OptionGroup?.ExternalCode == optionGroup.ExternalCode);
                
                group.OptionGroup = optionGroup;
                group.OptionGroup.Max = maximo;
                group.OptionGroup.Min = minimo;
            }
            else
            {
                optionGroup.Max = maximo;
                optionGroup.Min = minimo;

                product.RelatedOptionGroups.Add(new RelatedOptionGroup()
                {
                    Index = ordem,
                    OptionGroup = optionGroup,
                    Id = Guid.NewGuid().ToString(),
                });
            }
        }

        /// <summary>
        /// Options are unique per external code within a group, so a repeated product keeps its
        /// first position and price.
        /// </summary>
        private async Task AdicionarOpcao(OptionGroup optionGroup, Product product, int ordem, string externalCode, decimal preco)
        {
            if (optionGroup.Options == null)
                optionGroup.Options = new List<Product>();

            if (optionGroup.Options.Any(o => o.ExternalCode == externalCode))
                return;

            // Writes the price into the passed iFood product itself, so that entry in the shared
            // product list keeps this price for later lookups. The new option then takes that
            // product's Price.
            product.Price.Value = preco;

            optionGroup.Options.Add(new Product()
            {
                ProductId = product.ProductId,
                ExternalCode = externalCode,
                Index = ordem,
                Price = product.Price
            });
        }

        /// <summary>
        /// Maps the group type to its display text, then finds or creates the stored group for the
        /// referenced product. The external code is that product id as a string, which keeps the
        /// code the same across runs. Min and Max always start at 1 and are set by the caller.
        /// </summary>
        private async Task<OptionGroup> GetOptionGroup(string descricaoTela, ObjectId produtoServicoEmpresaReferencia, int ordem, TipoGrupoMenu tipo)
        {
            const string DESCRICAO_OPCIONAIS = "Opcionais";
            const string DESCRICAO_PERSONALIZAR = "Personalizar Meu Item";

            string descricao;
            
            switch (tipo)
            {
                case TipoGrupoMenu.ItensOpcionais:
                    descricao = DESCRICAO_OPCIONAIS;
                    break;
                case TipoGrupoMenu.Personalizar:
                    descricao = DESCRICAO_PERSONALIZAR;
                    break;
                default:
                    descricao = descricaoTela;
                    break;
            }

            // Every stored group is loaded on each call and searched in memory. Descricao is
            // stored only when a group is first created and is not updated later.
            var ifoodOptionGroup = await _ifoodOptionGroupRepositoryRead.AllAsync();
            var grupoIfood = ifoodOptionGroup.FirstOrDefault(iog => iog.ProdutoServicoEmpresaReferencia == produtoServicoEmpresaReferencia);

            if (grupoIfood == null)
            {
                grupoIfood = new IfoodOptionGroupMenuRapido()
                {
                    Descricao = descricao,
                    ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia
                };
                await SalvarOptionGroup(grupoIfood);
            }

            return new OptionGroup()
            {
                ExternalCode = grupoIfood.ProdutoServicoEmpresaReferencia.ToString(),
                Description = descricao,
                Min = 1,
                Max = 1,
                Status = Status.AVAILABLE,
                Index = ordem,
                ProductService = new MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products.Product()
                {
                    ExternalCode = grupoIfood.ProdutoServicoEmpresaReferencia.ToString()
                }
            };
        }

        /// <summary>
        /// Adds the product to the category once per company product id. Its RelatedCategories is
        /// replaced by a single link to this category, so links set earlier on the same object are
        /// dropped.
        /// </summary>
        private async Task AdicionarProdutoCategoria(Category category, ItemMenuRapido itemMenu, ProdutoServicoEmpresa produtoServicoEmpresa, Product product)
        {
            if (product == null)
                return;

            if (category.Products == null)
                category.Products = new List<Product>();

            if (category.Products.Any(p => p.ExternalCode == produtoServicoEmpresa.ObterId().ToString()))
                return;

            product.RelatedCategories = new List<RelatedCategory>();
            product.RelatedCategories.Add(new RelatedCategory()
            {
                Index = itemMenu.Ordem,
                Category = category,
                Id = Guid.NewGuid().ToString(),
            });

            category.Products.Add(product);
        }

        /// <summary>
        /// Only inserts. Callers reach it after the lookup in GetOptionGroup finds no group for the
        /// reference.
        /// </summary>
        private async Task SalvarOptionGroup(IfoodOptionGroupMenuRapido ifoodOptionGroup)
        {
            await _ifoodOptionGroupRepositoryWrite.AddAsync(ifoodOptionGroup);
        }
    }
}
