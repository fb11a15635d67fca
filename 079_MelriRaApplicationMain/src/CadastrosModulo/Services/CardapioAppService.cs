/*
 * Adds, updates and reads company-scoped menus on top of a generic CRUD base, and keeps two side
 * records in step with them. On add and update, the observation texts from the DTO are stored as
 * restaurant observations. On add, the new menu's id is also appended to the company's
 * menu-ordering record when one exists. The read methods fill DTOs with the price table and the
 * observation list, and build ordering lists, report lists filtered by product, and mobile lists
 * filtered by a client version string. The iFood methods each create a new ApiIfoodService from
 * the company configuration and the iFood repositories, then dispose it when the call ends.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Hooks the base class's add, update and mapping steps. Each public method gets the company
    /// from usuarioIdentity.IdEmpresa rather than from the DTO.
    /// </summary>
    public class CardapioAppService : CrudEmpresaAppService<Cardapio, CardapioDto>, ICardapioAppService
    {
        /// <summary>
        /// Observation repositories are read with an All specification, so observations are not
        /// filtered by company here.
        /// </summary>
        private readonly IRepositoryBaseWrite<ObservacaoRestaurante> _observacaoRestauranteRepositoryWrite;
        private readonly IRepositoryRead<ObservacaoRestaurante> _observacaoRestauranteRepositoryRead;


        /// <summary>
        /// The ordering record is looked up per company with FindOne, so each method works on at
        /// most one record per company.
        /// </summary>
        private readonly IRepositoryBaseWrite<OrdemCardapio> _ordemCardapioRepositoryWrite;
        private readonly IRepositoryRead<OrdemCardapio> _ordemCardapioRepositoryRead;

        /// <summary>
        /// Used for menu-specific queries such as ObterParaRestaurante and
        /// ObterCardapiosDeliveryOnline, next to the RepositoryRead that the base class holds.
        /// </summary>
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;

        /// <summary>
        /// These three configuration repositories and the four iFood repositories below are only
        /// passed on to ApiIfoodService in GetApiIfoodService.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;

        private readonly IRepositoryRead<IfoodOptionGroup> _ifoodOptionGroupRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroup> _ifoodOptionGroupRepositoryWrite;
        private readonly IRepositoryRead<IfoodItemEnviado> _ifoodItemEnviadoRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodItemEnviado> _ifoodItemEnviadoRepositoryWrite;

        /// <summary>
        /// Used only by PreencherDto to load the iFood price table of a menu.
        /// </summary>
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

        public CardapioAppService(ICardapioRepositoryRead repositoryRead,
            IRepositoryWrite<Cardapio> repositoryWrite,
            IRepositoryBaseWrite<ObservacaoRestaurante> observacaoRestauranteRepositoryWrite,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IRepositoryBaseWrite<OrdemCardapio> ordemCardapioRepositoryWrite,
            IRepositoryRead<OrdemCardapio> ordemCardapioRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead,
            IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead) :
            base(repositoryRead, repositoryWrite)
        {
            _observacaoRestauranteRepositoryWrite = observacaoRestauranteRepositoryWrite;
            _observacaoRestauranteRepositoryRead = observacaoRestauranteRepositoryRead;

            _ordemCardapioRepositoryWrite = ordemCardapioRepositoryWrite;
            _ordemCardapioRepositoryRead = ordemCardapioRepositoryRead;

            _cardapioRepositoryRead = cardapioRepositoryRead;

            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;

            _ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            _ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            _ifoodItemEnviadoRepositoryRead = ifoodItemEnviadoRepositoryRead;
            _ifoodItemEnviadoRepositoryWrite = ifoodItemEnviadoRepositoryWrite;

            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
        }

        public override async Task<CardapioDto> Adicionar(CardapioDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The base add runs first so that resultado.Id exists before it is appended to the
            // ordering record.
            var resultado = await base.Adicionar(dto, usuarioIdentity);

            // A null observation list becomes an empty list, so the loop simply does nothing.
            AdicionarObservacoesRestaurante(dto.Observacoes.ToListEmptyWhenNull());

            var ordemCardapio = _ordemCardapioRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemCardapio>.PorEmpresa(usuarioIdentity.IdEmpresa));

            // When the company has no ordering record yet, the new menu is not placed in any
            // order; SalvarOrdemCardapio creates the record later.
            if (ordemCardapio.IsNotNull())
            {
                _ordemCardapioRepositoryWrite.Update(ordemCardapio.AdicionarCardapio(resultado.Id));
            }

            return resultado;
        }

        /// <summary>
        /// Each text is created and added on its own. Any exception from Criar or Add is swallowed
        /// so the other texts are still tried and the already saved menu is kept.
        /// </summary>
        private void AdicionarObservacoesRestaurante(IEnumerable<string> observacoes)
        {
            foreach (var o in observacoes)
            {
                try
                {
                    _observacaoRestauranteRepositoryWrite.Add(ObservacaoRestaurante.Criar(o));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Unlike Adicionar, the ordering record is left untouched, since the menu id already
        /// exists.
        /// </summary>
        public override async Task<CardapioDto> Atualizar(CardapioDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = await base.Atualizar(dto, usuarioIdentity);

            AdicionarObservacoesRestaurante(dto.Observacoes.ToListEmptyWhenNull());

            return resultado;
        }

        protected override Cardapio Morfar(CardapioDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The company id is taken from the identity, so a DTO cannot assign a menu to another
            // company.
            return CardapioProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override CardapioDto Projetar(Cardapio internacao)
        {
            return CardapioProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<CardapioDto> Projetar(IEnumerable<Cardapio> lista)
        {
            return CardapioProjection.ProjectedAsCollectionDto(lista);
        }

        private IEnumerable<string> ObterObservacoesRestaurante()
        {
            // Returns the Descricao of every stored observation, becoming an empty list when
            // nothing comes back.
            return _observacaoRestauranteRepositoryRead.Find(EntityBaseSpecification<ObservacaoRestaurante>.All()).Select(x => x.Descricao).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Mutates and returns the same DTO; dto.Ifood must already be set because its TabelaPreco
        /// is assigned. The work runs on a thread-pool task.
        /// </summary>
        public async Task<CardapioDto> PreencherDto(CardapioDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                var entity = _cardapioRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

                // When the stored menu has no Ifood data, ObjectId.Empty is passed to GetById
                // instead of a real reference.
                dto.Ifood.TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(_tabelaPrecoRepositoryRead.GetById(entity.Ifood?.TabelaPrecoReferencia ?? ObjectId.Empty));

                dto.Observacoes = ObterObservacoesRestaurante();

                return dto;
            });
        }

        /// <summary>
        /// Returns a new DTO whose only filled field is the observation list.
        /// </summary>
        public async Task<CardapioDto> ObterDto()
        {
            return await Task.Factory.StartNew(() =>
            {
                return new CardapioDto
                {
                    Observacoes = ObterObservacoesRestaurante()
                };
            });
        }

        /// <summary>
        /// Lists the company's active menus with their saved position. A menu with no matching
        /// entry, or a company with no ordering record, gets Ordem 0. Example: record {A:2} with
        /// menus A and B yields A→2, B→0.
        /// </summary>
        public IEnumerable<ItemOrdemCardapioDto> ObterOrdemCardapio(IUsuarioIdentity usuarioIdentity)
        {
            var ordemCardapio = _ordemCardapioRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemCardapio>.PorEmpresa(usuarioIdentity.IdEmpresa));

            return RepositoryRead.Find(EntityEmpresaSpecification<Cardapio>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)).Select(x =>
            {
                return new ItemOrdemCardapioDto
                {
                    CardapioReferencia = x.Id.ToString(),
                    CardapioDescricao = x.Descricao,
                    Ordem = ordemCardapio.IsNotNull() ? ordemCardapio.Itens.FirstOrDefault(i => i.CardapioReferencia.Equals(x.Id))?.Ordem ?? 0 : 0
                };
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Builds report rows for the company's restaurant menus, optionally narrowed to menus that
        /// contain one product.
        /// </summary>
        public async Task<IEnumerable<CardapioRelatorioDto>> ObterCardapiosRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = new List<CardapioRelatorioDto>();

            // ObterParaRestaurante is called with TimeSpan.Zero and null as its extra arguments.
            var cards = _cardapioRepositoryRead.ObterParaRestaurante(usuarioIdentity.IdEmpresa, TimeSpan.Zero, null).Select(x =>
            {
                return new CardapioRelatorioDto
                {
                    Descricao = x.Descricao,
                    ItensCardapio = x.ItensCardapio.Select(y => new ItemCardapioRelatorioDto
                    {
                        ProdutoServicoEmpresa = ProdutoServicoEmpresaProjection.ProjectedAsDto(y.ProdutoServicoEmpresa),
                        DescricaoTela = y.DescricaoTela,
                        Adicionais = ItemAdicionalProjection.ProjectedAsCollectionDto(y.Adicionais),
                        Id = y.Id.ToStringOrEmpty()
                    })
                };
            }).ToListEmptyWhenNull();

            // With an itemReferencia, only menus having at least one item whose product Id equals
            // it are kept. Example: "P1" keeps a menu with items P1 and P2 and drops one with only
            // P3. A null or empty reference keeps every menu.
            resultado.AddRange(!itemReferencia.IsNullOrEmpty() ? cards.Where(x => x.ItensCardapio.Any(y => y.ProdutoServicoEmpresa.Id.Equals(itemReferencia))).ToListEmptyWhenNull() : cards);

            // The list is already complete here; the task only wraps the finished result.
            return await Task.Factory.StartNew(() => resultado);
        }

        /// <summary>
        /// Creates the company's ordering record on first save; afterwards it replaces that
        /// record's items with the given list.
        /// </summary>
        public void SalvarOrdemCardapio(IUsuarioIdentity usuarioIdentity, IEnumerable<ItemOrdemCardapioDto> itens)
        {
            var ordemCardapio = _ordemCardapioRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemCardapio>.PorEmpresa(usuarioIdentity.IdEmpresa));

            // Deferred query: the builders run when Add or AtualizarItens enumerates it.
            var itensOrdemCardapio = itens.Select(x => ItemOrdemCardapio.Criar().ComCardapioReferencia(x.CardapioReferencia).ComOrdem(x.Ordem).Build());

            if (ordemCardapio.IsNull())
            {
                _ordemCardapioRepositoryWrite.Add(FluentFactory<OrdemCardapioBuilder>.Init().SetarEmpresaReferencia(usuarioIdentity.IdEmpresa).SetarItens(itensOrdemCardapio).Criar());
                return;
            }

            _ordemCardapioRepositoryWrite.Update(ordemCardapio.AtualizarItens(itensOrdemCardapio));
        }

        /// <summary>
        /// The client sends its version as a string. That string is converted to a TimeSpan and
        /// passed to ObterParaRestaurante along with the company.
        /// </summary>
        public async Task<ApiData<IEnumerable<CardapioMobileDto>>> ObterMobile(string versao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var resultado = new ApiData<IEnumerable<CardapioMobileDto>>();

                try
                {
                    var versCliente = versao.ToTimeSpan();

                    var cardapios = _cardapioRepositoryRead.ObterParaRestaurante(usuarioIdentity.IdEmpresa, versCliente);

                    resultado.Data = CardapioProjection.ProjectedAsCollectionMobileDto(cardapios);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<CardapioMobileDto>>> " + nameof(ObterMobile), ex);
                    resultado.Exception = ex.Message;
                }

                return resultado;
            });
        }

        /// <summary>
        /// Same flow and error handling as ObterMobile, but the menus come from ObterParaPedirMenu.
        /// </summary>
        public async Task<ApiData<IEnumerable<CardapioMobileDto>>> ObterMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var resultado = new ApiData<IEnumerable<CardapioMobileDto>>();

                try
                {
                    var versCliente = versao.ToTimeSpan();

                    var cardapios = _cardapioRepositoryRead.ObterParaPedirMenu(usuarioIdentity.IdEmpresa, versCliente);

                    resultado.Data = CardapioProjection.ProjectedAsCollectionMobileDto(cardapios);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<CardapioMobileDto>>> " + nameof(ObterMobilePedirMenu), ex);
                    resultado.Exception = ex.Message;
                }

                return resultado;
            });
        }

        public async Task EnviarCardapioIfoodAsync(string cardapioReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var cardapios = _cardapioRepositoryRead.ObterCardapiosDeliveryOnline(usuarioIdentity.IdEmpresa, cardapioReferencia);

            // Sending fails loudly when the query returns no menus, unlike
            // AtualizarPrecosIfoodAsync, which returns quietly.
            if (!cardapios.Any())
                throw new Exception("Nenhum cardápio para enviar.");

            // The using block disposes the service once the send completes or throws.
            using (var apiService = GetApiIfoodService(usuarioIdentity))
            {
                await apiService.EnviarCardapios(cardapios);
            }
        }

        public async Task AtualizarPrecosIfoodAsync(IUsuarioIdentity usuarioIdentity, bool criarNovos = true)
        {
            // Passes an empty menu reference where EnviarCardapioIfoodAsync passes a specific one.
            var cardapios = _cardapioRepositoryRead.ObterCardapiosDeliveryOnline(usuarioIdentity.IdEmpresa, string.Empty);

            if (!cardapios.Any())
                return;

            using (var apiService = GetApiIfoodService(usuarioIdentity))
            {
                // criarNovos is forwarded unchanged, and defaults to true when callers omit it.
                await apiService.AtualizarPrecos(cardapios, criarNovos);
            }
        }

        /// <summary>
        /// Loads no menus and calls the iFood deletion directly.
        /// </summary>
        public async Task ExcluirProdutosIfoodAsync(IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = GetApiIfoodService(usuarioIdentity))
            {
                await apiService.ExcluirProdutosIfood();
            }
        }

        private ApiIfoodService GetApiIfoodService(IUsuarioIdentity usuarioIdentity)
        {
            // The company's Configuracao and ConfiguracaoServidor are read at each call, so every
            // service sees the current settings. The caller owns disposal.
            return new ApiIfoodService(_observacaoRestauranteRepositoryRead, _configuracaoRepositoryWrite, _ifoodOptionGroupRepositoryRead, _ifoodOptionGroupRepositoryWrite, _ifoodItemEnviadoRepositoryRead, _ifoodItemEnviadoRepositoryWrite, _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa), _configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa));
        }
    }
}
