/*
 * Application service for quick menus (MenuRapido) that adds per-company steps to the inherited
 * create, update and read flow. After a menu is added or updated, the predefinition texts in its
 * DTO are stored one by one. A newly added menu is also appended to the company's ordering record
 * when that record exists. The read paths fill a DTO with its referenced groups, price tables and
 * predefinitions, build flat report rows for menus and groups, and give mobile clients lists
 * filtered by a version string converted to a TimeSpan, returning failures inside the ApiData
 * envelope. Delivery publishing builds a new ApiIfoodServiceMenu for each call from the shared
 * repositories and that company's configuration.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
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
    /// Inherits the company-scoped CRUD service and overrides its Morfar and Projetar hooks, so
    /// every conversion between MenuRapidoDto and MenuRapido goes through MenuRapidoProjection.
    /// </summary>
    public class MenuRapidoAppService :
        CrudEmpresaAppService<MenuRapido, MenuRapidoDto>,
        IMenuRapidoAppService
    {
        /// <summary>
        /// Predefinitions are stored separately from menus: written after each save and read back
        /// in full to fill DTOs.
        /// </summary>
        private readonly IRepositoryBaseWrite<PredefinicaoMenuRapido> _predefinicoesRepositoryWrite;
        private readonly IRepositoryRead<PredefinicaoMenuRapido> _predefinicoesRepositoryRead;
        private readonly IRepositoryBaseWrite<OrdemMenuRapido> _ordemMenuRepositoryWrite;
        private readonly IRepositoryRead<OrdemMenuRapido> _ordemMenuRepositoryRead;
        private readonly IRepositoryRead<GrupoMenu> _grupoMenuRepositoryRead;
        private readonly IMenuRapidoRepositoryRead _menuRepositoryRead;
        private readonly IMenuRapidoRepositoryWrite _menuRepositoryWrite;
        /// <summary>
        /// These configuration and Ifood repositories are used only in GetApiIfoodService, where
        /// they are handed to the delivery service.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private readonly IRepositoryRead<IfoodOptionGroupMenuRapido> _ifoodOptionGroupRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> _ifoodOptionGroupRepositoryWrite;
        private readonly IRepositoryRead<IfoodItemEnviado> _ifoodItemEnviadoRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodItemEnviado> _ifoodItemEnviadoRepositoryWrite;
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

        /// <summary>
        /// The menu read interface arrives twice: as repositoryRead for the base class and as
        /// menuRepositoryRead, which is kept for the menu-specific queries. The generic write
        /// repository goes to the base, while IMenuRapidoRepositoryWrite is kept for
        /// AtualizarGrupoComplemento.
        /// </summary>
        public MenuRapidoAppService(
            IMenuRapidoRepositoryRead repositoryRead,
            IRepositoryWrite<MenuRapido> repositoryWrite,
            IRepositoryBaseWrite<PredefinicaoMenuRapido> predefinicoesRepositoryWrite,
            IRepositoryRead<PredefinicaoMenuRapido> predefinicoesRepositoryRead,
            IRepositoryBaseWrite<OrdemMenuRapido> ordemMenuRepositoryWrite,
            IRepositoryRead<OrdemMenuRapido> ordemMenuRepositoryRead,
            IMenuRapidoRepositoryRead menuRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite,
            IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodItemEnviado> ifoodItemEnviadoRepositoryRead,
            IRepositoryBaseWrite<IfoodItemEnviado> ifoodItemEnviadoRepositoryWrite,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead,
            IRepositoryRead<GrupoMenu> grupoMenuRepositoryRead,
            IMenuRapidoRepositoryWrite menuRepositoryWrite)
            : base(repositoryRead, repositoryWrite)
        {
            _predefinicoesRepositoryWrite = predefinicoesRepositoryWrite;
            _predefinicoesRepositoryRead = predefinicoesRepositoryRead;
            _ordemMenuRepositoryWrite = ordemMenuRepositoryWrite;
            _ordemMenuRepositoryRead = ordemMenuRepositoryRead;
            _menuRepositoryRead = menuRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            _ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            _ifoodItemEnviadoRepositoryRead = ifoodItemEnviadoRepositoryRead;
            _ifoodItemEnviadoRepositoryWrite = ifoodItemEnviadoRepositoryWrite;
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
            _grupoMenuRepositoryRead = grupoMenuRepositoryRead;
            _menuRepositoryWrite = menuRepositoryWrite;
        }
        public override async Task<MenuRapidoDto> Adicionar(MenuRapidoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The base save runs first so that res carries the Id used below to register the menu
            // in the ordering record.
            var res = await base.Adicionar(dto, usuarioIdentity);

            // Predefinitions are taken from the incoming dto, not from res; a null list becomes
            // empty and nothing is added.
            AdicionarPredefinicoesMenu(dto.Predefinicoes.ToListEmptyWhenNull());


            var ordemMenu = _ordemMenuRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemMenuRapido>.PorEmpresa(usuarioIdentity.IdEmpresa));

            // A company with no ordering record yet is skipped here; SalvarOrdemMenu creates that
            // record the first time an order is saved.
            if (ordemMenu.IsNotNull())
            {
                _ordemMenuRepositoryWrite.Update(
                    ordemMenu.AdicionarMenu(res.Id)
                );
            }

            return res;
        }

        /// <summary>
        /// Each text becomes its own PredefinicaoMenuRapido record. A failure on one text is caught
        /// and the loop moves on to the next, so one failing entry neither stops the rest nor fails
        /// the menu save that called this.
        /// </summary>
        private void AdicionarPredefinicoesMenu(IEnumerable<string> observacoes)
        {
            foreach (var observacao in observacoes)
            {
                try
                {
                    _predefinicoesRepositoryWrite.Add(PredefinicaoMenuRapido.Criar(observacao));
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Runs the same predefinition step as Adicionar after the base update, but leaves the
        /// ordering record as it is.
        /// </summary>
        public override async Task<MenuRapidoDto> Atualizar(MenuRapidoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var res = await base.Atualizar(dto, usuarioIdentity);

            AdicionarPredefinicoesMenu(dto.Predefinicoes.ToListEmptyWhenNull());

            return res;
        }

        /// <summary>
        /// Builds the entity from the dto and stamps it with the caller's company id.
        /// </summary>
        protected override MenuRapido Morfar(MenuRapidoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return MenuRapidoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override MenuRapidoDto Projetar(MenuRapido menu)
        {
            return MenuRapidoProjection.ProjectedAsDto(menu);
        }
        protected override IEnumerable<MenuRapidoDto> Projetar(IEnumerable<MenuRapido> lista)
        {
            return MenuRapidoProjection.ProjectedAsCollectionDto(lista);
        }
        /// <summary>
        /// Reads every stored predefinition description with the All specification, so no company
        /// filter is applied; ToListEmptyWhenNull gives an empty list rather than null.
        /// </summary>
        private IEnumerable<string> ObterPredefinicoes()
        {
            return _predefinicoesRepositoryRead.Find(EntityBaseSpecification<PredefinicaoMenuRapido>.All()).Select(x => x.Descricao).ToListEmptyWhenNull();
        }


        /// <summary>
        /// Fills the given dto in place and returns that same instance. Group references come from
        /// the dto's items, but price table references come from the stored menu loaded by dto.Id.
        /// dto.Id must therefore identify a saved menu, because menuRapido is dereferenced right
        /// after it is loaded.
        /// </summary>
        public async Task<MenuRapidoDto> PreencherDto(MenuRapidoDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Gathers the group references from all items, parses each one to an id and
                // fetches the matching groups in a single GetIn query before projecting them.
                var grupos = GrupoMenuProjection.ProjectedAsCollectionDto(
                    _grupoMenuRepositoryRead.GetIn(x => x.Id, dto.ItensMenuRapido.SelectMany(y => y.GruposMenuRapido.Select(x => x.GrupoReferencia.TryParseReferencia()))));

                var menuRapido = _menuRepositoryRead.GetById(dto.Id.TryParseReferencia());

                // Price tables are fetched from the stored menu's group entries and then matched
                // below against each dto group's own TabelaPrecoReferencia.
                var tabelasPreco = _tabelaPrecoRepositoryRead.GetIn(x => x.Id, menuRapido.ItensMenuRapido.SelectMany(x => x.GruposMenu.Select(y => y.TabelaPrecoReferencia)));
                foreach (var itemMenu in dto.ItensMenuRapido.SelectMany(x => x.GruposMenuRapido))
                {
                    // A group reference with no match gets a GrupoMenuRapidoDtoNull placeholder
                    // instead of null.
                    itemMenu.Grupo = grupos.FirstOrDefault(x => x.Id.Equals(itemMenu.GrupoReferencia)) ?? new GrupoMenuRapidoDtoNull();
                    // Matches on the parsed id. When no table matches, FirstOrDefault yields null
                    // and that null is what the projection receives.
                    itemMenu.TabelaPreco = tabelasPreco != null ? TabelaPrecoProjection.ProjectedAsDto(tabelasPreco.FirstOrDefault(x => x.Id.Equals(itemMenu.TabelaPrecoReferencia.TryParseReferencia()))) : null;
                }

                // When the stored menu has no Ifood section, ObjectId.Empty is used as the lookup
                // key. dto.Ifood itself must not be null.
                dto.Ifood.TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(_tabelaPrecoRepositoryRead.GetById(menuRapido.Ifood?.TabelaPrecoReferencia ?? ObjectId.Empty));

                // Replaces whatever predefinitions the dto carried with the full stored list.
                dto.Predefinicoes = ObterPredefinicoes();


                return dto;
            });
        }

        /// <summary>
        /// Returns a blank dto for a new menu that carries only the stored predefinition list.
        /// </summary>
        public async Task<MenuRapidoDto> ObterDto()
        {
            return await Task.Factory.StartNew(() =>
            {
                return new MenuRapidoDto()
                {
                    Predefinicoes = ObterPredefinicoes()
                };
            });
        }

        /// <summary>
        /// Lists each active menu of the company together with its saved position. A menu missing
        /// from the ordering record, or a company with no record, gets Ordem 0. For example, a
        /// record holding menu A at position 2 yields A→2, and every other active menu →0.
        /// </summary>
        public IEnumerable<ItemOrdemMenuRapidoDto> ObterOrdemMenu(IUsuarioIdentity usuarioIdentity)
        {
            var ordemMenu = _ordemMenuRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemMenuRapido>.PorEmpresa(usuarioIdentity.IdEmpresa));
            return RepositoryRead.Find(EntityEmpresaSpecification<MenuRapido>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                .Select(x => new ItemOrdemMenuRapidoDto()
                {
                    MenuReferencia = x.Id.ToString(),
                    MenuDescricao = x.Descricao,
                    Ordem = ordemMenu.IsNotNull() ? ordemMenu.Itens.FirstOrDefault(i => i.MenuReferencia.Equals(x.Id))?.Ordem ?? 0 : 0,
                }).ToListEmptyWhenNull();
        }
        /// <summary>
        /// Reads the company's restaurant menus with TimeSpan.Zero as the version argument, the
        /// same slot that ObterMobile fills from the client's version string.
        /// </summary>
        public async Task<IEnumerable<MenuRapidoRelatorioDto>> ObterMenusRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = new List<MenuRapidoRelatorioDto>();


            // Each item's groups become report groups, and the rows are chosen by group type.
            // Adicionais rows come from the entry's additions and Bonificacao rows from its
            // bonuses, each with that item's own quantities. Any other type uses the selected
            // predefinition texts, which carry only a description and no reference or quantities.
            var lista = _menuRepositoryRead.ObterParaRestaurante(usuarioIdentity.IdEmpresa, TimeSpan.Zero).Select(x => new MenuRapidoRelatorioDto()
            {
                Descricao = x.Descricao,
                ItensMenuRapido = x.ItensMenuRapido.Select(y => new ItemMenuRapidoRelatorioDto()
                {
                    ProdutoServicoEmpresa = y.ProdutoServicoEmpresa.ProjectedAsDto(),
                    DescricaoTela = y.DescricaoTela,
                    GruposMenuRapidoRelatorio = new List<GrupoMenuRapidoRelatorioDto>(
                        y.GruposMenu.Select(s => new GrupoMenuRapidoRelatorioDto()
                        {
                            DescricaoGrupo = s.GrupoMenu.Descricao,
                            TabelaPreco = s.ObterTabelaPreco()?.Descricao ?? string.Empty,
                            ItensGrupo = new List<ItemGrupoMenuRapidoRelatorioDto>(s.GrupoMenu.TipoGrupo == Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Adicionais ? s.Adicionais.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                            {
                                Descricao = t.DescricaoTela,
                                Referencia = t.ProdutoEmpresaReferencia.ToString(),
                                QuantidadeMinima = t.QuantidadeMinima,
                                QuantidadeMaxima = t.QuantidadeMaxima
                            }) : s.GrupoMenu.TipoGrupo == Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Bonificacao ? s.Bonificacoes.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                            {
                                Descricao = t.DescricaoTela,
                                Referencia = t.ProdutoEmpresaReferencia.ToString(),
                                QuantidadeMinima = t.QuantidadeMinima,
                                QuantidadeMaxima = t.QuantidadeMaxima
                            }) : s.PredefinicoesSelecionadas.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                            {
                                Descricao = t,
                            })),

                        })),


                })
            }).ToListEmptyWhenNull();

            // With an item reference, keeps only menus that have an item whose product id equals
            // it; with a null or empty reference, keeps every menu.
            resultado.AddRange(!itemReferencia.IsNullOrEmpty() ? lista.Where(x => x.ItensMenuRapido.Any(y => y.ProdutoServicoEmpresa.Id.Equals(itemReferencia))).ToListEmptyWhenNull() : lista);

            // The list is already complete at this point; the task only wraps it to match the
            // async signature.
            return await Task.Factory.StartNew(() =>
            {
                return resultado;
            });
        }
        /// <summary>
        /// Produces the same report shape as ObterMenusRelatorio, but reads the active group
        /// records themselves instead of the groups inside menus.
        /// </summary>
        public async Task<IEnumerable<GrupoMenuRapidoRelatorioDto>> ObterGruposMenuRelatorio(string itemReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = new List<GrupoMenuRapidoRelatorioDto>();

            var grupos = _grupoMenuRepositoryRead.Find(EntitySpecification<GrupoMenu>.Ativo());
            // All needed price tables are fetched in one GetIn call and matched per group below;
            // an unmatched reference gives an empty description.
            var tabelasPreco = _tabelaPrecoRepositoryRead.GetIn(x => x.Id, grupos.Select(x => x.TabelaPrecoReferencia));

            // Unlike the menu report, each row's minimum and maximum come from the group's own
            // limits cast to decimal, and predefinition rows get them too. Tipo holds the
            // upper-cased description of the group type.
            var lista = grupos.Select(s => new GrupoMenuRapidoRelatorioDto()
            {
                DescricaoGrupo = s.Descricao,
                TabelaPreco = tabelasPreco.FirstOrDefault(x => x.Id.Equals(s.TabelaPrecoReferencia))?.Descricao ?? string.Empty,
                ItensGrupo = new List<ItemGrupoMenuRapidoRelatorioDto>(s.TipoGrupo == Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Adicionais ? s.Adicionais.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                {
                    Descricao = t.DescricaoTela,
                    Referencia = t.ProdutoEmpresaReferencia.ToString(),
                    QuantidadeMinima = (decimal)s.QuantidadeMinima,
                    QuantidadeMaxima = (decimal)s.QuantidadeMaxima,

                }) : s.TipoGrupo == Infrastructure.Crosscutting.Enum.TipoGrupoMenu.Bonificacao ? s.Bonificacoes.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                {
                    Descricao = t.DescricaoTela,
                    Referencia = t.ProdutoEmpresaReferencia.ToString(),
                    QuantidadeMinima = (decimal)s.QuantidadeMinima,
                    QuantidadeMaxima = (decimal)s.QuantidadeMaxima
                }) : s.PredefinicoesSelecionadas.Select(t => new ItemGrupoMenuRapidoRelatorioDto()
                {
                    Descricao = t,
                    QuantidadeMinima = (decimal)s.QuantidadeMinima,
                    QuantidadeMaxima = (decimal)s.QuantidadeMaxima
                })),
                Tipo = s.TipoGrupo.RetornarDescricao().ToUpper()

            }).ToListEmptyWhenNull();

            // Filters on the row Referencia. Predefinition rows have none, so a group made only of
            // predefinitions never matches a non-empty reference. Calling Equals on itemReferencia
            // means a null row reference is never dereferenced.
            resultado.AddRange(!itemReferencia.IsNullOrEmpty() ? lista.Where(x => x.ItensGrupo.Any(y => itemReferencia.Equals(y.Referencia))).ToListEmptyWhenNull() : lista);

            return await Task.Factory.StartNew(() =>
            {
                return resultado;
            });
        }
        public IEnumerable<MenuRapidoDto> ObterMenuRapidoPorGrupoMenuReferencia(string grupoMenuReferencia)
        {
            // Loads every active menu and filters in memory for menus with any item holding a
            // group entry whose GrupoMenuReferencia equals the given string.
            return MenuRapidoProjection.ProjectedAsCollectionDto(_menuRepositoryRead.Find(EntitySpecification<MenuRapido>.Ativo()).Where(menuRapido => menuRapido.ItensMenuRapido.Any(x=> x.GruposMenu.Any(y=> y.GrupoMenuReferencia.Equals(grupoMenuReferencia)))).ToList());
        }

        /// <summary>
        /// Copies the current settings of one group record into the matching group entries of one
        /// item in one menu, then saves the whole menu. Item ids are compared with the parsed
        /// reference, while group entries are compared with the raw string.
        /// </summary>
        public void AtualizarGrupoComplemento(string menuRapidoReferencia, string itemMenuRapidoReferencia, string grupoMenuRapidoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var menu = _menuRepositoryRead.GetById(menuRapidoReferencia.TryParseReferencia());
            var grupoMenu = _grupoMenuRepositoryRead.GetById(grupoMenuRapidoReferencia.TryParseReferencia());

            // If no item or entry matches, the loops do nothing and the menu is saved unchanged.
            foreach (var item in menu.ItensMenuRapido.Where(x => x.Id.Equals(itemMenuRapidoReferencia.TryParseReferencia())))
            {
                foreach (var grupo in item.GruposMenu.Where(x => x.GrupoMenuReferencia.Equals(grupoMenuRapidoReferencia)))
                {
                    // Each of these eight settings on the entry is overwritten with the value from
                    // the group record.
                    grupo.ComAdicionais(grupoMenu.Adicionais);
                    grupo.ComBonificacoes(grupoMenu.Bonificacoes);
                    grupo.ComPredefinicoesCadastradas(grupoMenu.PredefinicoesCadastradas);
                    grupo.ComPredefinicoesSelecionadas(grupoMenu.PredefinicoesSelecionadas);
                    grupo.ComTabelaPrecoReferencia(grupoMenu.TabelaPrecoReferencia);
                    grupo.ComUtilizarItemMaiorValor(grupoMenu.UtilizarItemMaiorValor);
                    grupo.ComQuantidadeMinima(grupoMenu.QuantidadeMinima);
                    grupo.ComQuantidadeMaxima(grupoMenu.QuantidadeMaxima);
                }
            }

            _menuRepositoryWrite.Update(menu);
        }

        /// <summary>
        /// Creates the company's ordering record on the first save; after that, the new list is
        /// passed to AtualizarItens on the existing record.
        /// </summary>
        public void SalvarOrdemMenu(IUsuarioIdentity usuarioIdentity, IEnumerable<ItemOrdemMenuRapidoDto> itens)

        {
            var ordemMenu = _ordemMenuRepositoryRead.FindOne(EntityBaseEmpresaSpecification<OrdemMenuRapido>.PorEmpresa(usuarioIdentity.IdEmpresa));

            // The Select is deferred, so each ItemOrdemMenuRapido is built only when the builder
            // or AtualizarItens enumerates the list.
            var itensOrdem = itens.Select(x => ItemOrdemMenuRapido.Criar().ComMenuReferencia(x.MenuReferencia).ComOrdem(x.Ordem).Build());

            if (ordemMenu.IsNull())
            {
                _ordemMenuRepositoryWrite.Add(
                    FluentFactory<OrdemMenuRapidoBuilder>.Init()
                        .SetarEmpresaReferencia(usuarioIdentity.IdEmpresa)
                        .SetarItens(itensOrdem)
                        .Criar());
            }
            else
            {
                _ordemMenuRepositoryWrite.Update(ordemMenu.AtualizarItens(itensOrdem));
            }
        }

        /// <summary>
        /// Converts the client's version string to a TimeSpan and returns the company's restaurant
        /// menus for it. Any failure, parsing included, is logged and its message is placed in
        /// Exception while Data stays unassigned. Callers must check Exception instead of catching.
        /// </summary>
        public async Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> ObterMobile(string versao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var retorno = new ApiData<IEnumerable<MenuRapidoMobileDto>>();
                try
                {
                    var versaoTime = versao.ToTimeSpan();

                    var itens = _menuRepositoryRead.ObterParaRestaurante(usuarioIdentity.IdEmpresa, versaoTime);

                    retorno.Data = itens.ProjectedAsCollectionMobileDto();
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<MenuRapidoMobileDto>>> ObterMobile", e);
                    retorno.Exception = e.Message;
                }

                return retorno;
            });
        }

        /// <summary>
        /// Uses the same envelope and error handling as ObterMobile, but reads through
        /// ObterParaPedirMenu.
        /// </summary>
        public async Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> ObterMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var retorno = new ApiData<IEnumerable<MenuRapidoMobileDto>>();
                try
                {
                    var versaoTime = versao.ToTimeSpan();

                    var itens = _menuRepositoryRead.ObterParaPedirMenu(usuarioIdentity.IdEmpresa, versaoTime);

                    retorno.Data = itens.ProjectedAsCollectionMobileDto();
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<MenuRapidoMobileDto>>> ObterMobilePedirMenu", e);
                    retorno.Exception = e.Message;
                }

                return retorno;
            });
        }


        /// <summary>
        /// Returns group records with no company filter in the specification. A positive version
        /// returns only groups with a later version; a version that converts to TimeSpan.Zero or
        /// less returns every group.
        /// </summary>
        public async Task<ApiData<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>> ObterGruposMobilePedirMenu(string versao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var retorno = new ApiData<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>();
                try
                {
                    var versaoTime = versao.ToTimeSpan();

                    var specification = versaoTime > TimeSpan.Zero ? EntitySpecification<GrupoMenu>.VersaoMaiorQue(versaoTime) : EntitySpecification<GrupoMenu>.All();

                    var itens = _grupoMenuRepositoryRead.Find(specification);

                    retorno.Data = itens.ProjectedAsCollectionPedirMenuMobileDto();
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Task<ApiResultDto<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>> ObterGruposMobilePedirMenu", e);
                    retorno.Exception = e.Message;
                }

                return retorno;
            });
        }
        /// <summary>
        /// Publishes the company's delivery menus selected with menuReferencia
        /// (AtualizarPrecosMenuIfoodAsync passes an empty string here). It throws when the query
        /// finds none, so the caller learns that nothing was sent.
        /// </summary>
        public async Task EnviarMenuIfoodAsync(string menuReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var menus = _menuRepositoryRead.ObterMenusDeliveryOnline(usuarioIdentity.IdEmpresa, menuReferencia);
            if (!menus.Any())
            {
                throw new Exception("Nenhum menu para enviar.");
            }
            var apiService = GetApiIfoodService(usuarioIdentity);
            await apiService.EnviarMenus(menus);
            apiService.Dispose();
        }
        /// <summary>
        /// Pushes prices for the delivery menus found with an empty reference. When there are none
        /// it returns quietly, unlike EnviarMenuIfoodAsync, which throws. criarNovos is passed
        /// straight on to AtualizarPrecos.
        /// </summary>
        public async Task AtualizarPrecosMenuIfoodAsync(IUsuarioIdentity usuarioIdentity, bool criarNovos = true)
        {
            var menus = _menuRepositoryRead.ObterMenusDeliveryOnline(usuarioIdentity.IdEmpresa, string.Empty);
            if (!menus.Any())
            {
                return;
            }
            var apiService = GetApiIfoodService(usuarioIdentity);
            await apiService.AtualizarPrecos(menus, criarNovos);
            apiService.Dispose();
        }
        /// <summary>
        /// Reads no menus; the new service runs ExcluirProdutosIfood using only what it was built
        /// with.
        /// </summary>
        public async Task ExcluirProdutosIfoodAsync(IUsuarioIdentity usuarioIdentity)
        {
            var apiService = GetApiIfoodService(usuarioIdentity);
            await apiService.ExcluirProdutosIfood();
            apiService.Dispose();
        }


        /// <summary>
        /// Builds a new service on each call, so the configuration and server configuration are
        /// read for the caller's company at that moment. A setting changed between calls takes
        /// effect on the next call.
        /// </summary>
        private ApiIfoodServiceMenu GetApiIfoodService(IUsuarioIdentity usuarioIdentity)
        {
            return new ApiIfoodServiceMenu(_predefinicoesRepositoryRead,
                                        _configuracaoRepositoryWrite,
                                        _ifoodOptionGroupRepositoryRead,
                                        _ifoodOptionGroupRepositoryWrite,
                                        _ifoodItemEnviadoRepositoryRead,
                                        _ifoodItemEnviadoRepositoryWrite,
                                        _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa),
                                        _configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa));
        }
    }
}
