/*
 * Imports a Shopee listing into the local catalogue from its Shopee id. The user enters IdShopee,
 * and ConsultarCommand runs Consultar. Consultar first asks the local service whether an active or
 * inactive listing with that id already exists. Only when none does, it fetches the listing from
 * the Shopee API into Item and derives the status, stock and thumbnail display fields.
 * AtualizarDto later copies Item onto an AnuncioDto, building attributes through MontarListaDto,
 * so Item must hold a fetched listing before it is called.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.CadastrosModulo;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Variacoes;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using LogisticInfo = MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios.LogisticInfo;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeImportarViewModel : ViewModelDtoBase<AnuncioDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Creates no command, so ConsultarCommand stays null on instances built this way.
        /// </summary>
        public AnuncioShopeeImportarViewModel()
        { }

        public AnuncioShopeeImportarViewModel(AnuncioDto dto) : base(dto)
        {
            // PodeConsultar is the command's can-execute check, so the command is enabled only
            // once IdShopee is nonzero.
            ConsultarCommand = new AsyncCommand(Consultar, PodeConsultar);
        }

        /// <summary>
        /// Zero is the default of a long and means no id was entered; negative ids still pass this
        /// check.
        /// </summary>
        private bool PodeConsultar() => IdShopee != 0;

        private async Task Consultar()
        {
            LoaderProcessoService.MostrarLoader("Consultando anúncio...");

            // Declared outside the try so the result of the local check is still readable after
            // the catch; if that check throws, it stays null.
            string anuncioCadastrado = null;
            try
            {
                // Checking the local catalogue first means the Shopee API is not called for a
                // listing that is already registered.
                anuncioCadastrado = await ObterAnuncioCadastrado(IdShopee);

                if (anuncioCadastrado == null)
                {
                    var anuncio = await DadosSistema.GetShopeeApiService().ConsultarAnuncioShopeeAsync(IdShopee);

                    // Listings with variations only get a warning; the listing is still loaded
                    // into Item.
                    if (anuncio.has_model)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Este produto possui variações vinculadas. Para garantir a consistência das informações, crie o anúncio por esta tela selecionando um produto com controle de grade.", false, HorizontalAlignment.Center);
                    }

                    Item = anuncio;
                }
            }
            catch (Exception ex)
            {
                // The exception is shown and swallowed, so the loader below is hidden on both the
                // success path and the error path.
                HelperException.ShowLastException(ex);
            }

            LoaderProcessoService.EsconderLoader();

            // Clears the previous query's result and derived fields, so nothing from an earlier
            // lookup is left on screen next to the "already registered" message.
            if (anuncioCadastrado != null)
            {
                Item = null;
                ItemStatus = string.Empty;
                ItemStock = 0;
                ItemVideoThumbnail = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(anuncioCadastrado, false, HorizontalAlignment.Center);
                return;
            }

            if (Item.IsNull())
                return;

            // The comparison ignores case, so "NORMAL" maps to Ativo, while any other status or a
            // null status maps to Inativo.
            var status = Item.item_status?.ToLower() == "normal" ? StatusAnuncioShopee.Ativo : StatusAnuncioShopee.Inativo;

            ItemStatus = status.RetornarDescricao();
            // Only the first seller_stock entry is used; a missing list or an empty list gives 0.
            ItemStock = Item.seller_stock?.FirstOrDefault()?.stock ?? 0;
            // The null-conditional short-circuits the whole chain, so with no video list or an
            // empty one the result is null, and ToStringEmptyWhenNull is never reached.
            ItemVideoThumbnail = Item.video_info?.FirstOrDefault()?.thumbnail_url.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Returns a message for the user when the id is already registered, or null when it is
        /// free. It searches by the id as text and checks only the first page of 30 results in each
        /// search.
        /// </summary>
        private static async Task<string> ObterAnuncioCadastrado(long idShopee)
        {
            var informacao = idShopee.ToString();

            var listaAtivos = await DadosSistema.GetService().Canal<IAnuncioShopeeModuleService, Task<PaginaEntityDto>>(
                        service => service.PesquisarAtivosAsync(informacao, 1, 30));

            // OfType drops entries that are not AnuncioDto, and the exact IdShopee match excludes
            // deleted records.
            var anuncioAtivo = listaAtivos.Lista.OfType<AnuncioDto>().FirstOrDefault(x => x.IdShopee == idShopee && !x.Deletado);

            if (anuncioAtivo != null)
            {
                return $"Este anúncio já está cadastrado no sistema ({anuncioAtivo.Titulo}). Para alterá-lo, use F6 - Editar na lista de anúncios.";
            }

            // Inactive listings are searched only when no active match was found, so an active
            // match takes precedence.
            var listaInativos = await DadosSistema.GetService().Canal<IAnuncioShopeeModuleService, Task<PaginaEntityDto>>(
                        service => service.PesquisarInativosAsync(informacao, 1, 30));

            var anuncioInativo = listaInativos.Lista.OfType<AnuncioDto>().FirstOrDefault(x => x.IdShopee == idShopee && !x.Deletado);

            if (anuncioInativo != null)
            {
                return $"Este anúncio já está cadastrado no sistema, mas está inativo ({anuncioInativo.Titulo}). Pesquise com o status Inativos na lista de anúncios para ativá-lo.";
            }

            return null;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'ID Shopee' é obrigatório.")]
        public long IdShopee
        {
            get => GetProperty(() => IdShopee);
            set => SetProperty(() => IdShopee, value);
        }

        /// <summary>
        /// Holds the listing as returned by the Shopee API; AtualizarDto reads every field from it.
        /// </summary>
        [Required]
        public Anuncio Item
        {
            get => GetProperty(() => Item);
            set => SetProperty(() => Item, value);
        }

        public ListaVariacoes Variacoes
        {
            get => GetProperty(() => Variacoes);
            set => SetProperty(() => Variacoes, value);
        }

        public string ItemStatus
        {
            get => GetProperty(() => ItemStatus);
            set => SetProperty(() => ItemStatus, value);
        }

        public int ItemStock
        {
            get => GetProperty(() => ItemStock);
            set => SetProperty(() => ItemStock, value);
        }

        public string ItemVideoThumbnail
        {
            get => GetProperty(() => ItemVideoThumbnail);
            set => SetProperty(() => ItemVideoThumbnail, value);
        }

        /// <summary>
        /// Nothing is projected from the Dto; the screen works from Item instead.
        /// </summary>
        public override void ProjectedAsViewModel()
        { }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast yields null when T is not AnuncioDto.
            var anuncioDto = dto as AnuncioDto;

            anuncioDto.IdShopee = Item.item_id;

            // Every logistic channel is copied and marked Selecionada; a null list becomes an
            // empty list.
            anuncioDto.Logistica = Item.logistic_info?.Select(x => new LogisticaDto()
            {
                Nome = x.logistic_name,
                IdTransportadora = x.logistic_id,
                Ativo = x.enabled,
                FreteGratis = x.is_free,
                TaxaEnvio = x.shipping_fee,
                IdTamanho = x.size_id,
                Selecionada = true
            }).ToList() ?? new List<LogisticaDto>();

            // Each missing package dimension becomes 0, while the weight is copied as is.
            anuncioDto.Dimencoes = new DimencoesDto()
            {
                Altura = Item.dimension?.package_height ?? 0,
                Largura = Item.dimension?.package_width ?? 0,
                Comprimento = Item.dimension?.package_length ?? 0,
                Peso = Item.weight,
            };

            anuncioDto.Atributos = MontarListaDto(Item.attribute_list);

            anuncioDto.Imagens = new ImagemDto()
            {
                Imagens = Item.image?.image_id_list?.Select(x => new ImagemAnuncioDto() { Url = x, Id = x.Replace(@"https://cf.shopee.com.br/file/", "") }).ToList() ?? new List<ImagemAnuncioDto>()
            };

            // The product link combines the shop id from the API service with item_id.
            anuncioDto.Permalink = $"https://shopee.com.br/product/{DadosSistema.GetShopeeApiService().ObterShopId()}/{Item.item_id}";

            // Same short-circuit as in Consultar: with no video entry, VideoUrl and ThumbnailUrl
            // end up null.
            anuncioDto.VideoUrl = Item.video_info?.FirstOrDefault()?.video_url.ToStringEmptyWhenNull();

            anuncioDto.ThumbnailUrl = Item.video_info?.FirstOrDefault()?.thumbnail_url.ToStringEmptyWhenNull();

            anuncioDto.SobEncomenda = Item.pre_order?.is_pre_order ?? false;

            anuncioDto.DiasParaEnvio = Item.pre_order?.days_to_ship ?? 0;

            anuncioDto.IdMarca = Item.brand?.brand_id ?? 0;

            anuncioDto.DescricaoMarca = Item.brand?.original_brand_name.ToStringEmptyWhenNull();

            // Same first-entry rule as ItemStock in Consultar.
            anuncioDto.QuantidadeDisponivel = Item.seller_stock?.FirstOrDefault()?.stock ?? 0;
            
            anuncioDto.ProdutoServicoEmpresaCodigoBarras = Item.gtin_code.ToStringEmptyWhenNull();

            anuncioDto.Preco = Item.original_price;

            anuncioDto.Titulo = Item.item_name.ToStringEmptyWhenNull();

            anuncioDto.Descricao = Item.description.ToStringEmptyWhenNull();

            // Same status rule as in Consultar, so the saved status matches the one shown.
            anuncioDto.Status = Item.item_status?.ToLower() == "normal" ? StatusAnuncioShopee.Ativo : StatusAnuncioShopee.Inativo;

            anuncioDto.PossuiGrade = Item.has_model;

            anuncioDto.CategoriaId = Item.category_id.ToString();

            anuncioDto.Sku = Item.item_sku.ToStringEmptyWhenNull();

            anuncioDto.Condicao = Item.condition.ToStringEmptyWhenNull();

            anuncioDto.Wholesale = Item.wholesale?.Select(x => new WholesaleDto() { min_count = x.min_count, max_count = x.max_count, unit_price = x.unit_price }).ToList() ?? new List<WholesaleDto>();

            // Called after all fields are set, passing the same instance on to the base update.
            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// Converts Shopee attributes into DTOs by how many values each one has. Attributes with no
        /// values are skipped. A single value with a positive value_id and a name becomes a chosen
        /// option (AtributoListaDto). Any other single value becomes free text (AtributoTextoDto).
        /// Several values become a multi-selection with every value copied unfiltered. For example,
        /// one value with value_id 0 becomes text, while two values become a multi-selection even
        /// if one of them has id 0.
        /// </summary>
        public List<AtributoDto> MontarListaDto(List<AttributeList> atributosLista)
        {
            var atributosDto = new List<AtributoDto>();

            // Null input gives an empty list rather than null.
            if (atributosLista.IsNull())
                return atributosDto;

            foreach (var atributoCadastro in atributosLista)
            {
                if (atributoCadastro.attribute_value_list == null || atributoCadastro.attribute_value_list.Count == 0)
                    continue;

                if (atributoCadastro.attribute_value_list.Count == 1)
                {
                    var atributoValor = atributoCadastro.attribute_value_list.First();

                    if (atributoValor.value_id > 0 && atributoValor.original_value_name.IsNotNull())
                    {
                        atributosDto.Add(new AtributoListaDto()
                        {
                            Id = atributoCadastro.attribute_id.ToString(),
                            Titulo = atributoCadastro.original_attribute_name.ToStringEmptyWhenNull(),
                            OpcaoSelecionada = new AtributoOpcaoDto()
                            {
                                Id = atributoValor.value_id.ToString(),
                                Valor = atributoValor.original_value_name,
                                Unidade = atributoValor.value_unit 
                            }
                        });
                    }
                    else
                    {
                        atributosDto.Add(new AtributoTextoDto()
                        {
                            Id = atributoCadastro.attribute_id.ToString(),
                            Titulo = atributoCadastro.original_attribute_name.ToStringEmptyWhenNull(),
                            Valor = atributoValor.original_value_name,
                            Unidade = atributoValor.value_unit
                        });
                    }
                }
                else
                {
                    atributosDto.Add(new AtributoListaSelecionavelDto()
                    {
                        Id = atributoCadastro.attribute_id.ToString(),
                        Titulo = atributoCadastro.original_attribute_name.ToStringEmptyWhenNull(),
                        OpcoesSelecionadas = atributoCadastro.attribute_value_list.Select(v => new AtributoOpcaoDto()
                        {
                            Id = v.value_id.ToString(),
                            Valor = v.original_value_name,
                            Unidade = v.value_unit
                        }).ToList()
                    });
                }
            }

            return atributosDto;
        }

        /// <summary>
        /// The form is built on this view model's Dto.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new AnuncioShopeeImportarFormulario(Dto);
        }

        #region Titulo da Viewmodel

        /// <summary>
        /// The list title is a fixed label, and the record title is empty.
        /// </summary>
        public string ToTituloLista()
        {
            return "Anúncios da Shopee";
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        #endregion Titulo da Viewmodel

        #region Comandos

        /// <summary>
        /// Assigned only by the dto constructor.
        /// </summary>
        public ICommand ConsultarCommand { get; set; }

        #endregion Comandos
    }
}
