/*
 * Imports one Mercado Livre listing into an AnuncioDto. The user types an id, and ConsultarCommand
 * fetches the item and its family items, then derives the status and available quantity shown on
 * screen. Assigning Item also starts an unawaited category fetch, and the constructor starts an
 * unawaited listing-type fetch. AtualizarDto reads both of those results while copying item data
 * into the dto, so it needs them to have finished first. Variations come either from the item's
 * own variations or, when it has none, from the other items of its family.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using StatusItem = MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Anuncios.Status;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreImportarViewModel :
        ViewModelDtoBase<AnuncioDto>,
        IViewModelPrincipal
    {
        /// <summary>
        /// Created only by the dto constructor, with the proxy and the access token from the system
        /// service.
        /// </summary>
        private readonly MercadoLivreApi _api;

        /// <summary>
        /// Filled in the background after construction and used only to turn listing_type_id into a
        /// readable name in AtualizarDto.
        /// </summary>
        private IEnumerable<ListingType> _listingTypes;
        /// <summary>
        /// Replaced in the background each time Item changes; AtualizarDto reads its name for
        /// CategoriaDescricao.
        /// </summary>
        private Category _categoria;

        /// <summary>
        /// Items of the same family as Item, replaced on every Consultar; with more than one entry
        /// and no own variations on Item, each entry becomes one variation.
        /// </summary>
        public List<Item> ItensFamilia { get; set; } = new List<Item>();

        private List<string> _atributosVariacaoCategoria = new List<string>();

        /// <summary>
        /// Sets up neither the API client nor ConsultarCommand.
        /// </summary>
        public AnuncioMercadoLivreImportarViewModel()
        {
        }

        public AnuncioMercadoLivreImportarViewModel(AnuncioDto dto)
            : base(dto)
        {

            _api = new MercadoLivreApi(DadosSistema.ObterProxy());
            _api.SetarToken(DadosSistema.GetService().Canal(service => service.ObterToken()).TokenAcesso);

            ConsultarCommand = new AsyncCommand(Consultar, PodeConsultar);
            // Not awaited, so the constructor returns before the listing types arrive.
            ObterListingTypes();
        }

        private async void ObterListingTypes()
        {
            _listingTypes = await _api.GetAsync<IEnumerable<ListingType>>("/sites/MLB/listing_types");
        }

        /// <summary>
        /// Keeps the command disabled until some id has been typed.
        /// </summary>
        private bool PodeConsultar()
        {
            return !string.IsNullOrEmpty(IdMercadoLivre);
        }

        private async Task Consultar()
        {
            try
            {
                // The typed id goes through ApenasNumeros, and ObterItem adds the MLB prefix
                // itself.
                var item = await ObterItem(IdMercadoLivre.ApenasNumeros());

                // Assigning Item through the property triggers ObterCategoria for the new
                // category.
                Item = item;

                var itensFamilia = await _api.ObterItensDaFamiliaAsync(Item);

                ItensFamilia = itensFamilia.ToList();

                // active maps to Ativo and closed maps to Inativo; any other status, including
                // null-free values like paused, maps to Pausado.
                Status = Item.status.Equals(StatusItem.active)
                    ? StatusAnuncioMercadoLivre.Ativo
                    : Item.status.Equals(StatusItem.closed)
                        ? StatusAnuncioMercadoLivre.Inativo
                        : StatusAnuncioMercadoLivre.Pausado;

                ItemStatus = Status.RetornarDescricao();

                // A missing count counts as zero; for example, initial 10 and sold 3 gives
                // Quantidade 7.
                var quantidadeInicial = Item.initial_quantity ?? 0;
                var quantidadeVendida = Item.sold_quantity ?? 0;
                Quantidade = quantidadeInicial - quantidadeVendida;
            }
            catch (Exception excep)
            {
               // Errors are shown rather than rethrown, so properties already assigned above keep
               // their new values.
               excep.ShowLastException();
            }
        }

        /// <summary>
        /// First asks for /items/MLB{numero}, for example /items/MLB123 for "123". If that fails,
        /// it looks up the first family item for the logged-in user with the same number; with no
        /// user id or no result, the original failure is thrown.
        /// </summary>
        private async Task<Item> ObterItem(string numero)
        {
            Exception erro;
            try
            {
                // A successful direct lookup returns here and skips the family fallback.
                return await _api.GetAsync<Item>($"/items/MLB{numero}");
            }
            catch (Exception excep)
            {
                erro = excep; 
            }

            var idUsuario = DadosSistema.GetService().Canal(service => service.ObterToken()).IdUsuario;
            // A user id of zero or less skips the family lookup and leaves idItem empty.
            string idItem = idUsuario > 0
                ? await _api.ObterPrimeiroItemDaFamiliaAsync(idUsuario, numero)
                : string.Empty;

            if (idItem.IsNullOrEmpty())
            {
                throw erro;
            }

            // The id from the family lookup is used as returned, without adding the MLB prefix.
            return await _api.GetAsync<Item>($"/items/{idItem}");
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'ID Mercado Livre' é obrigatório.")]
        public string IdMercadoLivre
        {
            get { return GetProperty(() => IdMercadoLivre); }
            set { SetProperty(() => IdMercadoLivre, value); }
        }

        [Required]
        public Item Item
        {
            get { return GetProperty(() => Item); }
            set
            {
                // The callback runs only when the value actually changes, so reassigning the same
                // item does not refetch its category.
                SetProperty(() => Item, value, () =>
                {
                    ObterCategoria();
                });
            }
        }

        private async void ObterCategoria()
        {
            _categoria = await _api.GetAsync<Category>($"/categories/{Item.category_id}");
        }

        public string ItemStatus
        {
            get { return GetProperty(() => ItemStatus); }
            set { SetProperty(() => ItemStatus, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// Plain property without change notification; it is set by Consultar and copied into the
        /// dto.
        /// </summary>
        public StatusAnuncioMercadoLivre Status { get; set; }

        public override void ProjectedAsViewModel()
        {

        }

        /// <summary>
        /// Expects dto to be an AnuncioDto and Item, _categoria and _listingTypes to be loaded. It
        /// always marks the listing active, not deleted and with zero freight.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var anuncio = dto as AnuncioDto;
            // An item with no description falls back to its title.
            anuncio.Descricao = Item.description?.plain_text ?? Item.title;
            anuncio.Titulo = Item.title.ToStringEmptyWhenNull();
            anuncio.NomeFamilia = Item.family_name.ToStringEmptyWhenNull();
            anuncio.Status = Status;
            anuncio.Preco = Item.price;
            anuncio.Ativo = true;
            anuncio.CategoriaId = Item.category_id.ToStringEmptyWhenNull();
            anuncio.CategoriaDescricao = _categoria.name.ToStringEmptyWhenNull();
            anuncio.Deletado = false;

            anuncio.Imagens = Item
                .pictures
                .Select(pic => new ImagemAnuncioDto {Url = pic.url})
                .ToListEmptyWhenNull();
            anuncio.IdMercadoLivre = Item.id.ToStringEmptyWhenNull();
            anuncio.Permalink = Item.permalink.ToStringEmptyWhenNull();
            // True only when condition is exactly "new".
            anuncio.Novo = Item.condition.ToStringEmptyWhenNull().Equals("new");
            anuncio.QuantidadeDisponivel = Quantidade;
            anuncio.TipoAnuncioId = Item.listing_type_id.ToStringEmptyWhenNull();
            // If no listing type matches, the null-conditional leaves TipoAnuncioDescricao null
            // rather than empty.
            anuncio.TipoAnuncioDescricao = _listingTypes.FirstOrDefault(x => x.id.Equals(Item.listing_type_id))?.name
                .ToStringEmptyWhenNull();
            anuncio.ValorFrete = 0.0000m;

            // Variations are filled before the warranty and before the base update.
            ImportarVariacoes(anuncio);

            if (Item.sale_terms.Any())
            {
                // WARRANTY_TIME such as "12 meses" is split on the space, giving "12" here and
                // "meses" on the next line. A missing term gives "0" and an empty unit.
                var garantia = Item.sale_terms.FirstOrDefault(x => x.id.Equals("WARRANTY_TIME"))?.value_name.Split(' ')[0] ?? "0";
                var tempo = Item.sale_terms.FirstOrDefault(x => x.id.Equals("WARRANTY_TIME"))?.value_name.Split(' ')[1] ?? string.Empty;
                var tipo = Item.sale_terms.FirstOrDefault(x => x.id.Equals("WARRANTY_TYPE"))?.value_name ?? string.Empty;

                // The dot becomes a comma before Convert.ToDecimal parses with the current
                // culture. Convert.ToInt32 then rounds to the nearest even value, so "1.5" ends up
                // as 2.
                anuncio.Garantia = new GarantiaAnuncioDto
                {
                    TempoGarantia = Convert.ToInt32(Convert.ToDecimal(garantia.Replace(".", ","))),
                    TipoTempoGarantia = tempo.ToStringEmptyWhenNull(),
                    TipoGarantia = tipo.ToStringEmptyWhenNull()
                };
            }
            // The base update runs last, after all the fields specific to this listing are set.
            base.AtualizarDto(ref dto);
        }

        /// <summary>
        /// Chooses the source of the variation grid. It uses the family items when Item has no
        /// variations of its own but its family has several items. Otherwise it uses
        /// Item.variations, or it clears the grid when there are none.
        /// </summary>
        private void ImportarVariacoes(AnuncioDto anuncio)
        {
            if (!Item.PossuiVariacoes && ItensFamilia.Count > 1)
            {
                ImportarVariacoesUserProducts(anuncio);
                return;
            }

            anuncio.PossuiGrade = Item.PossuiVariacoes;

            if (!anuncio.PossuiGrade)
            {
                anuncio.Variacoes = Enumerable.Empty<VariacaoDto>();
                anuncio.AtributoVariacaoLinhaId = string.Empty;
                anuncio.AtributoVariacaoColunaId = string.Empty;
                return;
            }

            // Distinct attribute ids across all variations, in first-seen order; for COLOR and
            // SIZE, COLOR becomes the row and SIZE the column, and a third id is not used for the
            // grid.
            var atributosVariacao = Item.variations
                .SelectMany(variacao => variacao.attribute_combinations.ToListEmptyWhenNull().Select(combinacao => combinacao.id))
                .Where(id => !id.IsNullOrEmpty())
                .Distinct()
                .ToList();

            anuncio.AtributoVariacaoLinhaId = atributosVariacao.ElementAtOrDefault(0).ToStringEmptyWhenNull();
            anuncio.AtributoVariacaoColunaId = atributosVariacao.ElementAtOrDefault(1).ToStringEmptyWhenNull();

            // Each variation row and column value is the value of the chosen attribute in its own
            // combinations, or empty when that variation lacks it.
            anuncio.Variacoes = Item.variations.Select(variacao =>
            {
                var combinacoes = variacao.attribute_combinations.ToListEmptyWhenNull();

                var linha = combinacoes.FirstOrDefault(x => x.id == anuncio.AtributoVariacaoLinhaId);

                var coluna = combinacoes.FirstOrDefault(x => x.id == anuncio.AtributoVariacaoColunaId);

                // The name joins all non-empty values, for example "Azul M" from COLOR Azul and
                // SIZE M.
                return new VariacaoDto
                {
                    IdVariacaoMercadoLivre = variacao.id ?? 0,
                    Linha = linha == null ? string.Empty : linha.value_name.ToStringEmptyWhenNull(),
                    Coluna = coluna == null ? string.Empty : coluna.value_name.ToStringEmptyWhenNull(),
                    Nome = string.Join(" ", combinacoes.Select(x => x.value_name).Where(x => !x.IsNullOrEmpty())),
                    Sku = ObterSkuVariacao(variacao),
                    Preco = variacao.price,
                    QuantidadeDisponivel = variacao.available_quantity,
                    IdImagem = variacao.picture_ids.ToListEmptyWhenNull().FirstOrDefault().ToStringEmptyWhenNull(),
                    Combinacoes = combinacoes.Select(combinacao =>
                    {
                        return new CombinacaoAtributoDto
                        {
                            AtributoId = combinacao.id.ToStringEmptyWhenNull(),
                            AtributoNome = combinacao.name.ToStringEmptyWhenNull(),
                            ValueId = combinacao.value_id.ToStringEmptyWhenNull(),
                            ValueName = combinacao.value_name.ToStringEmptyWhenNull()
                        };
                    }).ToList()
                };
            }).ToList();
        }

        /// <summary>
        /// Builds the grid from family items, one variation per item. The row and column attributes
        /// are preferably those whose value_name differs between items. For example, COLOR Azul and
        /// Vermelho qualifies while a shared BRAND does not; an item missing an attribute adds a
        /// null value, which also counts as a difference.
        /// </summary>
        private void ImportarVariacoesUserProducts(AnuncioDto anuncio)
        {
            var atributosRepetidos = ItensFamilia
                .SelectMany(x => AtributosDeVariacao(x).Select(a => a.id))
                .GroupBy(x => x)
                .Where(g => ItensFamilia
                    .Select(x => AtributosDeVariacao(x)
                        .FirstOrDefault(a => a.id == g.Key)
                        ?.value_name)
                    .Distinct()
                    .Count() > 1)
                .Select(g => g.Key)
                .ToList();

            // When no attribute differs, it falls back to every non-SKU attribute id in first-seen
            // order.
            var atributosVariacaoIds = atributosRepetidos.Any()
                ? atributosRepetidos
                : ItensFamilia
                    .SelectMany(x => AtributosDeVariacao(x)
                        .Select(a => a.id))
                    .Distinct()
                    .ToList();


            // Always set here, even if fewer than two attribute ids were found.
            anuncio.PossuiGrade = true;
            anuncio.AtributoVariacaoLinhaId = atributosVariacaoIds.ElementAtOrDefault(0).ToStringEmptyWhenNull();
            anuncio.AtributoVariacaoColunaId = atributosVariacaoIds.ElementAtOrDefault(1).ToStringEmptyWhenNull();

            anuncio.Variacoes = ItensFamilia.Select(itemFamilia =>
            {
                var atributoDeVariacao = AtributosDeVariacao(itemFamilia);

                var atributoVariacaoLinha = atributoDeVariacao.FirstOrDefault(x => x.id == anuncio.AtributoVariacaoLinhaId);

                var atributoVariacaoColuna = atributoDeVariacao.FirstOrDefault(x => x.id == anuncio.AtributoVariacaoColunaId);

                // Combinacoes keeps only the row and column attributes, and AtributoNome is filled
                // with the attribute id.
                return new VariacaoDto
                {
                    IdItemMercadoLivre = itemFamilia.id.ToStringEmptyWhenNull(),
                    Permalink = itemFamilia.permalink.ToStringEmptyWhenNull(),
                    Linha = atributoVariacaoLinha == null ? string.Empty : atributoVariacaoLinha.value_name.ToStringEmptyWhenNull(),
                    Coluna = atributoVariacaoColuna == null ? string.Empty : atributoVariacaoColuna.value_name.ToStringEmptyWhenNull(),
                    Nome = string.Join(" ", atributoDeVariacao.Select(x => x.value_name).Where(x => !x.IsNullOrEmpty())),
                    Sku = ObterSkuItem(itemFamilia),
                    Preco = itemFamilia.price,
                    QuantidadeDisponivel = itemFamilia.available_quantity,
                    Combinacoes = atributoDeVariacao
                        .Where(x => x.id == anuncio.AtributoVariacaoLinhaId || x.id == anuncio.AtributoVariacaoColunaId)
                        .Select(x => new CombinacaoAtributoDto
                        {
                            AtributoId = x.id.ToStringEmptyWhenNull(),
                            AtributoNome = x.id.ToStringEmptyWhenNull(),
                            ValueId = x.value_id.ToStringEmptyWhenNull(),
                            ValueName = x.value_name.ToStringEmptyWhenNull()
                        })
                        .ToList()
                };
            }).ToList();

        }

        /// <summary>
        /// Drops the SELLER_SKU attribute, matched case-insensitively, so the SKU never becomes a
        /// grid dimension.
        /// </summary>
        private static List<ItemAttribute> AtributosDeVariacao(Item item)
        {
            return item.attributes.ToListEmptyWhenNull()
                .Where(x => !x.id.ToStringEmptyWhenNull().Equals("SELLER_SKU", StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Prefers a non-empty SELLER_SKU attribute value and otherwise uses seller_sku, with null
        /// turned into an empty string.
        /// </summary>
        private static string ObterSkuItem(Item item)
        {
            var atributoSKU = item.attributes.ToListEmptyWhenNull().FirstOrDefault(x => x.id.ToStringEmptyWhenNull().Equals("SELLER_SKU", StringComparison.OrdinalIgnoreCase));

            return atributoSKU == null || atributoSKU.value_name.IsNullOrEmpty()
                ? item.seller_sku.ToStringEmptyWhenNull()
                : atributoSKU.value_name;
        }

        /// <summary>
        /// Same rule as ObterSkuItem, but the fallback is seller_custom_field of the variation.
        /// </summary>
        private static string ObterSkuVariacao(Variation variacao)
        {
            var atributoSKU = variacao.attributes.ToListEmptyWhenNull().FirstOrDefault(x => x.id.ToStringEmptyWhenNull().Equals("SELLER_SKU", StringComparison.OrdinalIgnoreCase));

            return atributoSKU == null || atributoSKU.value_name.IsNullOrEmpty()
                ? variacao.seller_custom_field.ToStringEmptyWhenNull()
                : atributoSKU.value_name;
        }

        public IFormulario CriarFormulario()
        {
            // The form receives the dto held by the base class.
            return new AnuncioMercadoLivreImportarFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Anúncios do Mercado Livre";
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public ICommand ConsultarCommand { get; set; }
    }
}
