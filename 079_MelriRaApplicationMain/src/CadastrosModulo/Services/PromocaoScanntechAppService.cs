/*
 * Manages Scanntech promotion records for a company and builds sales reports around them. Add and
 * update map DTOs to entities with the caller's company id and project the same entity back, while
 * searches page through active or inactive records by free text. ObterPromocoesScanntech pulls
 * accepted and then rejected promotions from the Scanntech API, and creates, reactivates or
 * deactivates local records to match, in that order. The item reports filter completed, non-return
 * sales documents by date and company, then group their sale items per company and join promotion
 * titles by promotion id. A last report lists movements recorded as synchronized with Scanntech,
 * with cancelled ones shown as negative totals.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Scanntech;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using PromocaoScanntech = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech.PromocaoScanntech;
using FiltroPromocaoScanntech = MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes.PromocaoScanntech;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
  /// <summary>
  /// Implements the generic add, update, search-active, search-inactive and reference-update
  /// contracts as well as its own interface, so it can be reached through any of them.
  /// </summary>
  public class PromocaoScanntechAppService : IPromocaoScanntechAppService, IAdicionarEmpresaAppService<PromocaoScanntechDto>, IAtualizarEmpresaAppService<PromocaoScanntechDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAtualizarEmpresaAppService<PromocaoScanntechDto>
  {
    /// <summary>
    /// Used for the add, update and removal driven by callers; it is cast to IRepositoryBaseWrite
    /// to reach Add, Update and Delete.
    /// </summary>
    private readonly IRepositoryWrite<PromocaoScanntech> _promocaoScanntechRepositoryWrite;
    private readonly IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;
    /// <summary>
    /// Per-company settings: the Scanntech switch, credentials, URLs, company code and store number
    /// are read from here on each sync step.
    /// </summary>
    private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
    /// <summary>
    /// Server configuration, read only to obtain an optional web proxy for the API client.
    /// </summary>
    private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
    /// <summary>
    /// Second writer for the same entity, used only by the Scanntech sync when it creates,
    /// activates or deactivates records.
    /// </summary>
    private readonly IRepositoryBaseWrite<PromocaoScanntech> _promocaoScanntechRepositoryBaseWrite;
    private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
    private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
    /// <summary>
    /// Scanntech synchronization records; only MovimentacaoSincronizacaoScanntech entries are used,
    /// by the synchronized-movements report.
    /// </summary>
    private readonly IRepositoryRead<ObjetoScanntechBase> _objetoScanntechRepositoryRead;

    public PromocaoScanntechAppService(IRepositoryWrite<PromocaoScanntech> promocaoScanntechRepositoryWrite, IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryBaseWrite<PromocaoScanntech> promocaoScanntechRepositoryBaseWrite, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead, IRepositoryRead<ObjetoScanntechBase> objetoScanntechRepositoryRead)
    {
      this._promocaoScanntechRepositoryWrite = promocaoScanntechRepositoryWrite;
      this._promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
      this._configuracaoRepositoryRead = configuracaoRepositoryRead;
      this._configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
      this._promocaoScanntechRepositoryBaseWrite = promocaoScanntechRepositoryBaseWrite;
      this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
      this._produtoServicoRepositoryRead = produtoServicoRepositoryRead;
      this._objetoScanntechRepositoryRead = objetoScanntechRepositoryRead;
    }

    /// <summary>
    /// Accepts only a DTO without identity (IsTransient must be true), and stamps the entity with
    /// the caller's company. The returned DTO is projected from the same entity instance passed to
    /// Add, on a thread-pool task.
    /// </summary>
    public async Task<PromocaoScanntechDto> Adicionar(PromocaoScanntechDto promocaoScanntechDto, IUsuarioIdentity usuarioIdentity)
    {
      AssertionConcern.AssertArgumentNotNull((object) promocaoScanntechDto, "promocaoScanntechDto");
      AssertionConcern.AssertArgumentTrue(promocaoScanntechDto.IsTransient(), "promocaoScanntechDto");
      PromocaoScanntech promocaoScanntech = (PromocaoScanntech) PromocaoScanntechProjection.Morfar(promocaoScanntechDto, usuarioIdentity.IdEmpresa);
      ((IRepositoryBaseWrite<PromocaoScanntech>) this._promocaoScanntechRepositoryWrite).Add(promocaoScanntech);
      return await Task.Factory.StartNew<PromocaoScanntechDto>((Func<PromocaoScanntechDto>) (() => (PromocaoScanntechDto) PromocaoScanntechProjection.ProjectedAsDto(promocaoScanntech)));
    }

    /// <summary>
    /// Mirror of Adicionar: the DTO must already have an identity (IsTransient false), or the
    /// assertion rejects it before any mapping. The entity is rebuilt wholly from the DTO and the
    /// caller's company id, then passed to Update.
    /// </summary>
    public async Task<PromocaoScanntechDto> Atualizar(PromocaoScanntechDto promocaoScanntechDto, IUsuarioIdentity usuarioIdentity)
    {
      AssertionConcern.AssertArgumentNotNull((object) promocaoScanntechDto, "promocaoScanntechDto");
      AssertionConcern.AssertArgumentFalse(promocaoScanntechDto.IsTransient(), "promocaoScanntechDto");
      PromocaoScanntech promocaoScanntech = (PromocaoScanntech) PromocaoScanntechProjection.Morfar(promocaoScanntechDto, usuarioIdentity.IdEmpresa);
      ((IRepositoryBaseWrite<PromocaoScanntech>) this._promocaoScanntechRepositoryWrite).Update(promocaoScanntech);
      return await Task.Factory.StartNew<PromocaoScanntechDto>((Func<PromocaoScanntechDto>) (() => (PromocaoScanntechDto) PromocaoScanntechProjection.ProjectedAsDto(promocaoScanntech)));
    }

    /// <summary>
    /// Pages through active records matching the free text informacao; pagina starts at 1 and
    /// tamanho defaults to 30 rows.
    /// </summary>
    public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
    {
      PaginaEntityDto resultado = await this.Pesquisar((ISpecification<PromocaoScanntech>) EntitySpecification<PromocaoScanntech>.Ativo(), informacao, pagina, tamanho);
      return resultado;
    }

    /// <summary>
    /// Same as PesquisarAtivos but with the inactive specification.
    /// </summary>
    public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
    {
      PaginaEntityDto resultado = await this.Pesquisar((ISpecification<PromocaoScanntech>) EntitySpecification<PromocaoScanntech>.Inativo(), informacao, pagina, tamanho);
      return resultado;
    }

    /// <summary>
    /// The short page arguments are widened to int, and results come back ascending with no
    /// explicit sort key. Only the current page's list is projected into DTOs; the page metadata
    /// comes from the IPage itself.
    /// </summary>
    private async Task<PaginaEntityDto> Pesquisar(ISpecification<PromocaoScanntech> specification, string informacao, short pagina, short tamanho)
    {
      IPage<PromocaoScanntech> paginaResultado = await this._promocaoScanntechRepositoryRead.Find(specification, informacao, (int) pagina, (int) tamanho, SortType.Ascending, (System.Linq.Expressions.Expression<Func<PromocaoScanntech, object>>) null);
      return (PaginaEntityDto) PaginaProjection.ProjectedAsDto((IPage) paginaResultado, (IEnumerable<BaseDto>) PromocaoScanntechProjection.ProjectedAsCollectionDto(paginaResultado.Lista));
    }

    /// <summary>
    /// Returns the incoming DTO unchanged; usuarioIdentity is not consulted.
    /// </summary>
    public async Task<PromocaoScanntechDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, PromocaoScanntechDto promocaoScanntechDto)
    {
      return await Task.Factory.StartNew<PromocaoScanntechDto>((Func<PromocaoScanntechDto>) (() => promocaoScanntechDto));
    }

    public PromocaoScanntechDto ObterPromocaoScanntech(string promocaoScanntechReferencia, IUsuarioIdentity usuarioIdentity)
    {
      // The text reference is turned into an ObjectId by TryParseReferencia before the lookup, and
      // the stored entity is projected straight to a DTO.
      return (PromocaoScanntechDto) PromocaoScanntechProjection.ProjectedAsDto(this._promocaoScanntechRepositoryRead.GetById(HelperObjectId.TryParseReferencia(promocaoScanntechReferencia)));
    }

    /// <summary>
    /// Syncs local promotions with Scanntech for the caller's company, and does nothing when the
    /// configuration marks Scanntech as not valid. The proxy stays null when the server
    /// configuration or its Geral section is missing.
    /// </summary>
    public async Task ObterPromocoesScanntech(IUsuarioIdentity usuarioIdentity)
    {
      Configuracao configuracao = this._configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
      if (!configuracao.Geral.ScanntechValido)
        return;
      IWebProxy webProxy = this._configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa)?.Geral?.ObterProxy();
      // One API client is built from the stored user, decrypted password, system release, optional
      // proxy and three URLs, and both queries reuse it.
      ApiScanntechReceberService api = new ApiScanntechReceberService(((Texto) configuracao.Geral.UsuarioScanntech).Valor, ((Senha) configuracao.Geral.SenhaScanntech).ValorDescifrado, InformacoesSistema.ObterReleaseSistema(), webProxy, ((Texto) configuracao.Geral.Url1).Valor, ((Texto) configuracao.Geral.Url2).Valor, ((Texto) configuracao.Geral.Url3).Valor);
      // Accepted promotions are processed before rejected ones, so a promotion id present in both
      // answers ends up deactivated. If the accepted query throws, the rejected query never runs.
      await this.ConsultarPromocoesAceitasAsync(api, usuarioIdentity.IdEmpresa);
      await this.ConsultarPromocoesRejeitadasAsync(api, usuarioIdentity.IdEmpresa);
    }

    /// <summary>
    /// Fetches accepted promotions for the configured Scanntech company code and store number. Each
    /// result is looked up locally by promotion id within this company. An unknown id becomes a new
    /// record built from the API object, an inactive record is reactivated, and an active one is
    /// left as it is.
    /// </summary>
    private async Task ConsultarPromocoesAceitasAsync(ApiScanntechReceberService api, string idEmpresa)
    {
      try
      {
        Configuracao configuracao = this._configuracaoRepositoryRead.Get(idEmpresa);
        FiltroPromocaoScanntech filtro = FiltroPromocaoScanntech.Criar().ComIdEmpresaScanntech(((Texto) configuracao.Geral.CodigoEmpresaScanntech).Valor).ComIdLocal(((Texto) configuracao.Geral.NumeroLojaScanntech).Valor).ComEstado(EstadoPromocao.Aceita);
        RetornoPromocao retorno = await api.GetAsync<FiltroPromocaoScanntech, RetornoPromocao>(filtro, 0);
        foreach (Promocao promocaoPorEmpresa in retorno.results)
        {
          // Matching uses both the Scanntech promotion id and the company, so the same promotion
          // id can exist once per company.
          PromocaoScanntech promocaoExistente = this._promocaoScanntechRepositoryRead.FindOne(PromocaoScanntechSpecifications.PorEmpresa(PromocaoScanntechSpecifications.PorIdPromocao(promocaoPorEmpresa.id), HelperObjectId.TryParseReferencia(idEmpresa)));
          if (HelperObject.IsNull((object) promocaoExistente))
          {
            PromocaoScanntech novaPromocao = (PromocaoScanntech) PromocaoScanntechProjection.Morfar(promocaoPorEmpresa, idEmpresa);
            this._promocaoScanntechRepositoryBaseWrite.Add(novaPromocao);
          }
          else if (HelperObject.IsNotNull((object) promocaoExistente) && !promocaoExistente.Ativo)
          {
            promocaoExistente.Ativar();
            this._promocaoScanntechRepositoryBaseWrite.Update(promocaoExistente);
          }
        }
      }
      catch (Exception ex)
      {
        ScanntechLog.CriarLog(string.Format("ConsultarPromocoesAceitas: {0}", (object) ex.Message), true);
        // throw; keeps the original stack trace, so after logging the failure still reaches
        // ObterPromocoesScanntech.
        throw;
      }
    }

    /// <summary>
    /// Counterpart for the rejected state: any local record with a matching promotion id and
    /// company is deactivated and saved, even if it is already inactive. Rejected ids with no local
    /// record are ignored, not created.
    /// </summary>
    private async Task ConsultarPromocoesRejeitadasAsync(ApiScanntechReceberService api, string idEmpresa)
    {
      try
      {
        Configuracao configuracao = this._configuracaoRepositoryRead.Get(idEmpresa);
        FiltroPromocaoScanntech filtro = FiltroPromocaoScanntech.Criar().ComIdEmpresaScanntech(((Texto) configuracao.Geral.CodigoEmpresaScanntech).Valor).ComIdLocal(((Texto) configuracao.Geral.NumeroLojaScanntech).Valor).ComEstado(EstadoPromocao.Rejeitada);
        RetornoPromocao retorno = await api.GetAsync<FiltroPromocaoScanntech, RetornoPromocao>(filtro, 0);
        foreach (Promocao promocaoPorEmpresa in retorno.results)
        {
          PromocaoScanntech promocaoScanntech = this._promocaoScanntechRepositoryRead.FindOne(PromocaoScanntechSpecifications.PorEmpresa(PromocaoScanntechSpecifications.PorIdPromocao(promocaoPorEmpresa.id), HelperObjectId.TryParseReferencia(idEmpresa)));
          if (HelperObject.IsNotNull((object) promocaoScanntech))
          {
            promocaoScanntech.Desativar();
            this._promocaoScanntechRepositoryBaseWrite.Update(promocaoScanntech);
          }
        }
      }
      catch (Exception ex)
      {
        ScanntechLog.CriarLog(string.Format("ConsultarPromocoesRejeitadas: {0}", (object) ex.Message), true);
        throw;
      }
    }

    /// <summary>
    /// Deletes every record matched by PorPromocaoScanntech in one Delete call on a thread-pool
    /// task. The caller must await the returned task to see completion or errors.
    /// </summary>
    public Task RemoverPromocoesScanntech()
    {
      return Task.Factory.StartNew((Action) (() =>
      {
        IEnumerable<PromocaoScanntech> promocaoScanntechs = this._promocaoScanntechRepositoryRead.Find((ISpecification<PromocaoScanntech>) PromocaoScanntechSpecifications.PorPromocaoScanntech());
        ((IRepositoryBaseWrite<PromocaoScanntech>) this._promocaoScanntechRepositoryWrite).Delete(promocaoScanntechs);
      }));
    }

    /// <summary>
    /// Report of promoted sales with one row per product, calendar day and promotion for each
    /// company. When consolidado is true, movements of all companies are read; otherwise only the
    /// caller's. When idPromocaoScanntech is empty, every item carrying any promotion id is
    /// included; otherwise only items with exactly that id.
    /// </summary>
    public IEnumerable<ItemPromocaoScanntechRelatorioDto> ObterItensVendidosComPromocaoScanntech(DateTime dataInicial, DateTime dataFinal, bool consolidado, string idPromocaoScanntech, IUsuarioIdentity usuarioIdentity)
    {
      // Keeps active, concluded movements issued between dataInicial and dataFinal whose operation
      // nature is not a return and whose type is NotaFiscalConsumidorEletronica, RegistroVenda,
      // CupomFiscalEletronico or CupomFiscal. The company filter is dropped when consolidado is
      // true.
      ISpecification<Movimentacao> specification = MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorSituacaoConcluido(!consolidado ? (ISpecification<Movimentacao>) EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : (ISpecification<Movimentacao>) EntitySpecification<Movimentacao>.Ativo()), dataInicial, dataFinal), MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>())))));
      IEnumerable<Movimentacao> movimentacoes = ((IRepositoryRead<Movimentacao>) this._movimentacaoRepositoryRead).Find(specification);
      // One entry per company reference; the name and formatted CpfCnpj are taken from the last
      // movement in each group.
      var empresas = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new { x.Last().Empresa.CpfCnpjFormatado, x.Last().Empresa.Nome, x.Key.PessoaReferencia }));
      List<ItemPromocaoScanntechRelatorioDto> itensRelatorio = new List<ItemPromocaoScanntechRelatorioDto>();
      foreach (var empresa in empresas)
      {
        // Only non-cancelled ItemDocumentoFiscalSaidaProduto items whose fiscal operation moves
        // both stock and finances count, for the movements of this company.
        IEnumerable<ItemDocumentoFiscalSaidaProduto> itens = movimentacoes.Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia)).SelectMany(m => m.Itens.OfType<ItemDocumentoFiscalSaidaProduto>().Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro));
        // Total quantity per product over all qualifying items of the company, promoted or not,
        // across the whole period. For example, 2 units on one day without a promotion and 3 on
        // another day with one give 5. Every report row for that product shows this total as
        // Quantidade.
        List<Tuple<ObjectId, decimal>> agrupamento = HelperIEnumerable.ToListEmptyWhenNull<Tuple<ObjectId, decimal>>(itens.Select(item => new { item.ProdutoServicoEmpresaReferencia, item.Quantidade }).GroupBy(g => new { g.ProdutoServicoEmpresaReferencia }).Select(arg => new Tuple<ObjectId, decimal>(arg.Key.ProdutoServicoEmpresaReferencia, arg.Sum(x => x.Quantidade))));
        List<ItemDocumentoFiscalSaidaProduto> itensComPromocao = string.IsNullOrEmpty(idPromocaoScanntech) ? HelperIEnumerable.ToListEmptyWhenNull<ItemDocumentoFiscalSaidaProduto>(itens.Where<ItemDocumentoFiscalSaidaProduto>((Func<ItemDocumentoFiscalSaidaProduto, bool>) (x => !string.IsNullOrEmpty(x.IdPromocaoScanntech)))) : HelperIEnumerable.ToListEmptyWhenNull<ItemDocumentoFiscalSaidaProduto>(itens.Where<ItemDocumentoFiscalSaidaProduto>((Func<ItemDocumentoFiscalSaidaProduto, bool>) (x => HelperObject.IsNotNull((object) x.IdPromocaoScanntech) && x.IdPromocaoScanntech.Equals(idPromocaoScanntech))));
        // Loads the promotions whose IdPromocao appears among the items' ids; these are used only
        // to fill TituloPromocao, and an id with no stored promotion gives an empty title.
        IEnumerable<PromocaoScanntech> promocoesScanntech = this._promocaoScanntechRepositoryRead.GetIn<string>((System.Linq.Expressions.Expression<Func<PromocaoScanntech, string>>) (x => x.IdPromocao), itens.Select<ItemDocumentoFiscalSaidaProduto, string>((Func<ItemDocumentoFiscalSaidaProduto, string>) (x => x.IdPromocaoScanntech)));
        // Items are grouped by product, calendar date (time dropped), promotion id and product
        // text fields. For example, two items of one product under one promotion on the same day,
        // with discounts 1.50 and 2.00, become one row with Desconto 3.50 and DataHora at midnight
        // of that day.
        itensRelatorio.AddRange(itensComPromocao.Select(item => new
        {
          item.ProdutoServicoEmpresaReferencia,
          item.IdPromocaoScanntech,
          item.ProdutoServico.CodigoInterno,
          CodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras ?? string.Empty,
          item.ProdutoServico.Descricao,
          item.DataHora,
          item.TotalDesconto
        }).GroupBy(g => new { g.ProdutoServicoEmpresaReferencia, g.DataHora.Date, g.IdPromocaoScanntech, g.CodigoInterno, g.CodigoBarras, g.Descricao }).Select(arg => new ItemPromocaoScanntechRelatorioDto()
        {
          DataHora = arg.Key.Date,
          CodigoInterno = arg.Key.CodigoInterno.ToStringEmptyWhenNull(),
          CodigoBarras = arg.Key.CodigoBarras.ToStringEmptyWhenNull(),
          Descricao = arg.Key.Descricao.ToStringEmptyWhenNull(),
          Quantidade = agrupamento.FirstOrDefault<Tuple<ObjectId, decimal>>((Func<Tuple<ObjectId, decimal>, bool>) (x => x.Item1.Equals(arg.Key.ProdutoServicoEmpresaReferencia)))?.Item2 ?? Decimal.Zero,
          Desconto = arg.Sum(x => x.TotalDesconto),
          Empresa = empresa.Nome.ToStringEmptyWhenNull(),
          CnpjEmpresa = empresa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
          IdPromocao = arg.Key.IdPromocaoScanntech.ToStringEmptyWhenNull(),
          TituloPromocao = promocoesScanntech.FirstOrDefault<PromocaoScanntech>((Func<PromocaoScanntech, bool>) (x => x.IdPromocao.Equals(arg.Key.IdPromocaoScanntech)))?.Titulo.ToStringEmptyWhenNull() ?? string.Empty
        }));
      }
      return (IEnumerable<ItemPromocaoScanntechRelatorioDto>) itensRelatorio;
    }

    /// <summary>
    /// Item-level variant limited to one product. Each qualifying item of that product is its own
    /// row, with document number, quantity, discount, unit price and net total, whether or not it
    /// carried a promotion; IdPromocao is empty when it did not.
    /// </summary>
    public IEnumerable<ItemPromocaoScanntechRelatorioDto> ObterItensVendidosComPromocaoScanntechPorProduto(DateTime dataInicial, DateTime dataFinal, bool consolidado, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity)
    {
      // Resolves the ProdutoServico records matching produtoServicoReferencia; their ids restrict
      // both the movement query and the item filter below.
      IEnumerable<ProdutoServico> resultado = this._produtoServicoRepositoryRead.Find((ISpecification<ProdutoServico>) ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoReferencia));
      ISpecification<Movimentacao> specification = MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(MovimentacaoSpecification.And(MovimentacaoSpecification.PorProdutoServicoReferencia(MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorSituacaoConcluido(!consolidado ? (ISpecification<Movimentacao>) EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : (ISpecification<Movimentacao>) EntitySpecification<Movimentacao>.Ativo()), dataInicial, dataFinal), (IEnumerable<ObjectId>) resultado.Select<ProdutoServico, ObjectId>((Func<ProdutoServico, ObjectId>) (x => x.Id)).ToArray<ObjectId>()), MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(MovimentacaoSpecification.OrPorTipo<RegistroVenda>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>())))));
      IEnumerable<Movimentacao> movimentacoes = ((IRepositoryRead<Movimentacao>) this._movimentacaoRepositoryRead).Find(specification);
      // Companies are grouped by reference and formatted CpfCnpj together, so a company whose
      // movements carry differing formatted values appears once per value. Its items, filtered by
      // reference only, are listed under each of those values.
      var empresas = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia, movimentacao.Empresa.CpfCnpjFormatado }).Select(x => new { x.Key.PessoaReferencia, x.Key.CpfCnpjFormatado });
      List<ItemPromocaoScanntechRelatorioDto> list = new List<ItemPromocaoScanntechRelatorioDto>();
      foreach (var empresa in empresas)
      {
        // Same item rules as the report above, and the item's ProdutoServicoReferencia must also
        // be one of the resolved product ids; the id array is rebuilt for each item.
        IEnumerable<ItemDocumentoFiscalSaidaProduto> itens = movimentacoes.Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia)).SelectMany(m => m.Itens.OfType<ItemDocumentoFiscalSaidaProduto>().Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && HelperBool.In<ObjectId>(i.ProdutoServico.ProdutoServicoReferencia, resultado.Select<ProdutoServico, ObjectId>((Func<ProdutoServico, ObjectId>) (x => x.Id)).ToArray<ObjectId>())));
        IEnumerable<PromocaoScanntech> promocoesScanntech = this._promocaoScanntechRepositoryRead.GetIn<string>((System.Linq.Expressions.Expression<Func<PromocaoScanntech, string>>) (x => x.IdPromocao), itens.Select<ItemDocumentoFiscalSaidaProduto, string>((Func<ItemDocumentoFiscalSaidaProduto, string>) (x => x.IdPromocaoScanntech)));
        // No grouping here. The company name is read from the first movement with that company
        // reference, while CnpjEmpresa comes from the group key.
        list.AddRange(itens.Select(item => new
        {
          item.NumeroMovimentacao,
          item.DataHora,
          item.IdPromocaoScanntech,
          item.ProdutoServico.CodigoInterno,
          CodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras ?? string.Empty,
          item.ProdutoServico.Descricao,
          item.Quantidade,
          item.TotalDesconto,
          item.TotalLiquido,
          item.PrecoUnitario
        }).Select(arg => new ItemPromocaoScanntechRelatorioDto()
        {
          Numero = arg.NumeroMovimentacao,
          CodigoInterno = arg.CodigoInterno,
          CodigoBarras = arg.CodigoBarras,
          Descricao = arg.Descricao,
          Quantidade = arg.Quantidade,
          DataHora = arg.DataHora,
          Desconto = arg.TotalDesconto,
          IdPromocao = arg.IdPromocaoScanntech.ToStringEmptyWhenNull(),
          TituloPromocao = promocoesScanntech.FirstOrDefault<PromocaoScanntech>((Func<PromocaoScanntech, bool>) (x => x.IdPromocao.Equals(arg.IdPromocaoScanntech)))?.Titulo.ToStringEmptyWhenNull() ?? string.Empty,
          Total = arg.TotalLiquido,
          PrecoUnitario = arg.PrecoUnitario,
          Empresa = movimentacoes.FirstOrDefault<Movimentacao>((Func<Movimentacao, bool>) (x => x.EmpresaReferencia.Equals(empresa.PessoaReferencia))).Empresa.Nome,
          CnpjEmpresa = empresa.CpfCnpjFormatado
        }));
      }
      return (IEnumerable<ItemPromocaoScanntechRelatorioDto>) list;
    }

    /// <summary>
    /// Lists movements recorded as synchronized with Scanntech for the caller's company and date
    /// range. Non-cancelled sync records are loaded first, then cancelled ones, and each set is
    /// resolved to its movements and mapped with the matching flag. The combined list is sorted by
    /// Numero ascending, so a movement with records in both sets appears twice.
    /// </summary>
    public IEnumerable<PromocaoScanntechRelatorioDto> ObterMovimentacoesSincronizadas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
    {
      List<PromocaoScanntechRelatorioDto> retorno = new List<PromocaoScanntechRelatorioDto>();
      // Only MovimentacaoSincronizacaoScanntech records are kept from the query result; their
      // Referencia holds the movement id that GetIn looks up below.
      List<ObjectId> referenciasSincronizadas = HelperIEnumerable.ToListEmptyWhenNull<ObjectId>(this._objetoScanntechRepositoryRead.Find((ISpecification<ObjetoScanntechBase>) ObjetoScanntechSpecifications.PorNaoCancelada(ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorData(ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal)))).OfType<MovimentacaoSincronizacaoScanntech>().Select<MovimentacaoSincronizacaoScanntech, ObjectId>((Func<MovimentacaoSincronizacaoScanntech, ObjectId>) (x => x.Referencia)));
      List<Movimentacao> movimentacoesSincronizadas = HelperIEnumerable.ToListEmptyWhenNull<Movimentacao>(((IRepositoryRead<Movimentacao>) this._movimentacaoRepositoryRead).GetIn<ObjectId>((System.Linq.Expressions.Expression<Func<Movimentacao, ObjectId>>) (x => x.Id), (IEnumerable<ObjectId>) referenciasSincronizadas));
      retorno.AddRange(((IEnumerable<Movimentacao>) movimentacoesSincronizadas).Select<Movimentacao, PromocaoScanntechRelatorioDto>((Func<Movimentacao, PromocaoScanntechRelatorioDto>) (x => this.PreencherMovimentacao(x, false))));
      // Same query with the cancelled filter; these movements are mapped with cancelada true.
      List<ObjectId> referenciasCanceladas = HelperIEnumerable.ToListEmptyWhenNull<ObjectId>(this._objetoScanntechRepositoryRead.Find((ISpecification<ObjetoScanntechBase>) ObjetoScanntechSpecifications.PorCancelada(ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorData(ObjetoScanntechSpecifications.PorEmpresa(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal)))).OfType<MovimentacaoSincronizacaoScanntech>().Select<MovimentacaoSincronizacaoScanntech, ObjectId>((Func<MovimentacaoSincronizacaoScanntech, ObjectId>) (x => x.Referencia)));
      List<Movimentacao> movimentacoesCanceladas = HelperIEnumerable.ToListEmptyWhenNull<Movimentacao>(((IRepositoryRead<Movimentacao>) this._movimentacaoRepositoryRead).GetIn<ObjectId>((System.Linq.Expressions.Expression<Func<Movimentacao, ObjectId>>) (x => x.Id), (IEnumerable<ObjectId>) referenciasCanceladas));
      retorno.AddRange(((IEnumerable<Movimentacao>) movimentacoesCanceladas).Select<Movimentacao, PromocaoScanntechRelatorioDto>((Func<Movimentacao, PromocaoScanntechRelatorioDto>) (x => this.PreencherMovimentacao(x, true))));
      return (IEnumerable<PromocaoScanntechRelatorioDto>) retorno.OrderBy<PromocaoScanntechRelatorioDto, long>((Func<PromocaoScanntechRelatorioDto, long>) (x => x.Numero));
    }

    /// <summary>
    /// Maps one movement to a report row. Cancelled movements show "SIM" and a negated total, so
    /// 120.00 becomes -120.00; the others show "NÃO" and the total as stored.
    /// </summary>
    private PromocaoScanntechRelatorioDto PreencherMovimentacao(Movimentacao movimentacao, bool cancelada)
    {
      // Pdv falls back to 0 when the movement does not convert to IMovimentacaoPagamento.
      // PessoaToText is "CpfCnpj-Nome" when a formatted document exists, else the name alone.
      // Every item is listed, promoted or not. CodigoBarras and IdPromocao are empty when the
      // product or item does not convert to ProdutoHistorico or ItemDocumentoFiscalSaidaProduto.
      return new PromocaoScanntechRelatorioDto()
      {
        Cancelada = cancelada ? "SIM" : "NÃO",
        Numero = movimentacao.Numero,
        DataHora = movimentacao.DataHoraEmissao.Date,
        Pdv = movimentacao.To<IMovimentacaoPagamento>()?.NumeroPdvScanntech ?? 0,
        PessoaToText = string.IsNullOrEmpty(movimentacao.Pessoa.CpfCnpjFormatado) ? string.Format("{0}", (object) movimentacao.Pessoa.Nome) : string.Format("{0}-{1}", (object) movimentacao.Pessoa.CpfCnpjFormatado, (object) movimentacao.Pessoa.Nome),
        Total = cancelada ? movimentacao.Total * -1M : movimentacao.Total,
        Itens = movimentacao.Itens.Select<IItem, ItemPromocaoScanntechSimplificadoRelatorioDto>((Func<IItem, ItemPromocaoScanntechSimplificadoRelatorioDto>) (y => new ItemPromocaoScanntechSimplificadoRelatorioDto()
        {
          Total = y.Total,
          PrecoUnitario = y.PrecoUnitario,
          CodigoInterno = y.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
          CodigoBarras = (y.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty),
          Descricao = y.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
          Quantidade = y.Quantidade,
          Desconto = y.TotalDesconto,
          IdPromocao = y.To<ItemDocumentoFiscalSaidaProduto>()?.IdPromocaoScanntech.ToStringEmptyWhenNull() ?? string.Empty
        }))
      };
    }
  }
}
