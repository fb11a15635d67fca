/*
 * Application service that creates, updates, searches, concludes and disassembles production
 * orders (OrdemProducao), and that generates them from an OrcamentoIndustria or from an Orcamento
 * movement. Each operation reads entities through the read repositories, changes them through
 * domain methods, writes them back through the write repositories and returns a DTO projection.
 * When the GerarOrdemProducaoMateriaPrimaProduzida flag is set, new orders spawn child orders for
 * the raw materials in their FichaTecnica, and ProcessarOrdemProducaoRecursivamente repeats this
 * level by level until a level yields none. Order numbers come from a per-company
 * SequenciaOrdemProducao, and the traceability query links consumed stock entries back to the
 * movements that hold them.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Resources;
using Messages = MelriRa.Application.Main.Resources.Messages;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosEstoquesMovimentados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.HistoricosMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IdentificacoesSeparacoesEntregues;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensSeparacoesEntregues;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RetiradasEntregasItens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    /// <summary>
    /// Implements the production order contract plus the generic add, update and advanced search
    /// contracts, so one instance serves all of these entry points.
    /// </summary>
    public class OrdemProducaoAppService : IOrdemProducaoAppService, IAdicionarEmpresaAppService<OrdemProducaoDto>, IAtualizarEmpresaAppService<OrdemProducaoDto>, IPesquisaAvancadaAppService
    {
        /// <summary>
        /// Read side for orders; also supplies ObterProdutosEmpresa, the company-level product
        /// records (cost, FichaTecnica) that order generation and projection need.
        /// </summary>
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;
        private readonly IRepositoryWrite<OrdemProducao> _ordemProducaoRepositoryWrite;
        /// <summary>
        /// Source of sequential numbers, used both for order numbers (SequenciaOrdemProducao) and
        /// for new OrcamentoIndustria numbers.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IOrcamentoIndustriaRepositoryRead _orcamentoIndustriaRepositoryRead;
        private readonly IRepositoryWrite<OrcamentoIndustria> _orcamentoIndustriaRepositoryWrite;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        /// <summary>
        /// Writes back the Orcamento movement after generated orders are recorded on it.
        /// </summary>
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        
        /// <summary>
        /// All dependencies come in through the constructor; the service keeps no state of its own
        /// beyond these repository references.
        /// </summary>
        public OrdemProducaoAppService(IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead, IRepositoryWrite<OrdemProducao> ordemProducaoRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IOrcamentoIndustriaRepositoryRead orcamentoIndustriaRepositoryRead, IRepositoryWrite<OrcamentoIndustria> orcamentoIndustriaRepositoryWrite, IRepositoryRead<Movimentacao> movimentacaoRepositoryRead, IRepositoryRead<Pessoa> pessoaRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
        {
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _ordemProducaoRepositoryWrite = ordemProducaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _orcamentoIndustriaRepositoryRead = orcamentoIndustriaRepositoryRead;
            _orcamentoIndustriaRepositoryWrite = orcamentoIndustriaRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> Adicionar(OrdemProducaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The DTO must be present and transient (no id yet); an existing record must go
            // through Atualizar instead.
            AssertionConcern.AssertArgumentNotNull(dto, typeof(OrdemProducaoDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(OrdemProducaoDto).Name));

            // The number is drawn before mapping so the mapped entity carries it; the sequence is
            // scoped to the user's company.
            dto.Numero = GerarNumeroOrdemProducao(usuarioIdentity.IdEmpresa.TryParseReferencia());

            var objeto = OrdemProducaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

            // Child orders are generated and added before the parent itself is written, with the
            // parent's Id as their parent reference; with the flag off this returns an empty
            // sequence and nothing is added.
            var ordensGeradas = GerarOrdemProducaoMateriaPrimaProduzida(dto.GerarOrdemProducaoMateriaPrimaProduzida, objeto.Id, objeto);

            await _ordemProducaoRepositoryWrite.AddAsync(objeto);

            //Cada ordem gerada terá suas ordens geradas também
            ProcessarOrdemProducaoRecursivamente(dto.GerarOrdemProducaoMateriaPrimaProduzida, ordensGeradas);

            // Only the produced product is loaded here so the returned DTO can show its
            // company-specific data.
            var produtosServicoEmpresa = _ordemProducaoRepositoryRead.ObterProdutosEmpresa(new List<ObjectId> {objeto.ProdutoProduzidoReferencia});
            objeto.PreencherProdutosEmpresa(produtosServicoEmpresa);

            return OrdemProducaoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Depth-first walk: for each order, generate its raw-material orders and recurse into
        /// them. Recursion stops when the flag is false or a level generates no orders. Note that
        /// the parent reference passed down is the current order's own parent reference, not its
        /// Id, so all levels share the root's reference.
        /// </summary>
        public void ProcessarOrdemProducaoRecursivamente(bool gerarOrdemProducaoMateriaPrimaProduzida, IEnumerable<OrdemProducao> ordensGeradas)
        {
            foreach (var ordemGerada in ordensGeradas)
            {
                // Each call persists the orders it generates before the recursion descends into
                // them.
                var teste = GerarOrdemProducaoMateriaPrimaProduzida(gerarOrdemProducaoMateriaPrimaProduzida, ordemGerada.OrdemProducaoReferenciaParent, ordemGerada);
                ProcessarOrdemProducaoRecursivamente(gerarOrdemProducaoMateriaPrimaProduzida, teste);
            }
        }

        /// <summary>
        /// Generates and persists the orders for the raw materials of one order. Returns an empty
        /// sequence when the flag is false or when the domain generates nothing; otherwise returns
        /// the orders that were just added.
        /// </summary>
        private IEnumerable<OrdemProducao> GerarOrdemProducaoMateriaPrimaProduzida(bool gerarOrdemProducaoMateriaPrimaProduzida, ObjectId ordemProducaoReferenciaParent, OrdemProducao objeto)
        {
            if (gerarOrdemProducaoMateriaPrimaProduzida)
            {
                // Flattens every stage of the FichaTecnica into one list of raw-material product
                // references; a product used in two stages appears twice.
                var referenciasProdutos = objeto.FichaTecnica.EtapasProducao.SelectMany(e => e.MateriasPrimas.Select(m => m.ProdutoReferencia));
                var produtosServicosEmpresa = _ordemProducaoRepositoryRead.ObterProdutosEmpresa(referenciasProdutos);
                // GerarNumeroOrdemProducao is passed as a delegate so the domain can draw one
                // number per order it creates.
                var ordensGeradas = objeto.GerarOrdemProducaoMateriaPrimaProduzida(GerarNumeroOrdemProducao, produtosServicosEmpresa);
                foreach (var ordemGerada in ordensGeradas)
                {
                   // Every generated order is tied to the supplied parent reference, which callers
                   // choose (the new order's Id, or an inherited reference).
                   ordemGerada.SetarOrdemProducaoReferenciaParent((ordemProducaoReferenciaParent));
                        
                }
                // Add is only called when there is something to write.
                if (ordensGeradas.Any())
                {
                    _ordemProducaoRepositoryWrite.Add(ordensGeradas);
                    return ordensGeradas;
                }
                
                return Enumerable.Empty<OrdemProducao>();
            }
            return Enumerable.Empty<OrdemProducao>();
        }

        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> Atualizar(OrdemProducaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "OrdemProducaoDto");
            // The reverse of Adicionar: the DTO must already have an id.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "OrdemProducaoDto"));

            var ordemProducao = OrdemProducaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            
            // The stored order is loaded so its OrdemProducaoReferenciaParent can be reused for
            // any orders generated during the update.
            var OrdemProducaoBase = _ordemProducaoRepositoryRead.GetById(dto.Id.TryParseReferencia());
            OrdemProducaoBase.Atualizar(ordemProducao);

            // New raw-material orders inherit the stored order's parent reference rather than this
            // order's Id.
            var ordensGeradas = GerarOrdemProducaoMateriaPrimaProduzida(dto.GerarOrdemProducaoMateriaPrimaProduzida, OrdemProducaoBase.OrdemProducaoReferenciaParent, ordemProducao);


            // The mapped entity is what gets written and returned.
            await _ordemProducaoRepositoryWrite.UpdateAsync(ordemProducao);

            //Cada ordem gerada terá suas ordens geradas também
            ProcessarOrdemProducaoRecursivamente(dto.GerarOrdemProducaoMateriaPrimaProduzida, ordensGeradas);
            
            return OrdemProducaoProjection.ProjectedAsDto(ordemProducao);
        }

        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Informacao must be a PesquisaAvancadaOrdemProducaoDto; any other type makes the
            // as-cast yield null and the next line throws.
            var informacao = pesquisaDto.Informacao as PesquisaAvancadaOrdemProducaoDto;
            // Codes from the DTO are turned into domain lookup values before building the
            // specification.
            var situacao = SituacoesMovimentacao.ObterPorCodigo(informacao.Situacao.Codigo);
            var tipoBuscaNumero = TiposBuscaNumero.ObterPorCodigo(informacao.TipoBuscaNumero.Codigo);
            // The specification filters by situation, number-match mode, number, date range,
            // product, description and the user's company; the number is also passed as free text
            // to Find.
            var page = await _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.ObterAvancadoSpecification(situacao, tipoBuscaNumero, informacao.Numero, informacao.DataInicial, informacao.DataFinal, informacao.Produto, informacao.DescricaoOrdem, usuarioIdentity.IdEmpresa),
                informacao.Numero, pagina: pesquisaDto.Pagina, tamanho: pesquisaDto.Tamanho);

            return PaginaProjection.ProjectedAsDto(page, OrdemProducaoProjection.ProjectedAsCollectionDto(page.Lista));
        }
        
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // Same cast rule as the advanced search: Informacao must be a PesquisaIndustriaDto.
            var informacao = pesquisa.Informacao as PesquisaIndustriaDto;
            // Combines the company filter with the situation filter, then uses the shared paging
            // helper.
            return await Pesquisar(OrdemProducaoSpecification
                                   .PorSituacao(EntityBaseEmpresaSpecification<OrdemProducao>
                                                    .PorEmpresa(usuarioIdentity.IdEmpresa), informacao.Situacao.Codigo), 
                                   informacao.Informacao,
                                   pesquisa.Pagina,
                                   pesquisa.Tamanho);
        }
        
        /// <summary>
        /// Shared paging query: newest first by descending Numero, 30 results per page and page 1
        /// by default.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<OrdemProducao> specification, string informacao, 
                                                 short pagina = 1, short tamanho = 30)
        {
            var page = await _ordemProducaoRepositoryRead.Find(specification, informacao, pagina,
                                                          tamanho, SortType.Descending, item => item.Numero);
            return PaginaProjection.ProjectedAsDto(page, OrdemProducaoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Appends one history entry to an existing order and saves it; the order is found by the
        /// reference carried in the history DTO.
        /// </summary>
        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> AdicionarSituacao(HistoricoIndustriaDto historicoIndustriaDto)
        {
            AssertionConcern.AssertArgumentNotNull(historicoIndustriaDto, "HistoricoIndustriaDto");

            var ordemProducao = _ordemProducaoRepositoryRead.GetById(historicoIndustriaDto.OrdemProducaoReferencia.TryParseReferencia());
            ordemProducao.AdicionarHistorico(HistoricoOrdemProducaoProjection.Morfar(historicoIndustriaDto));

            await _ordemProducaoRepositoryWrite.UpdateAsync(ordemProducao);
            return OrdemProducaoProjection.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Concludes the stored order using only the first stage of the DTO, which provides the
        /// items, the collaborators and the end time; the DTO must carry at least one stage,
        /// otherwise FirstOrDefault returns null and reading its members throws.
        /// </summary>
        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> Concluir(Dto.Industrias.OrdensProducao.OrdemProducaoDto ordemProducaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var ordem = _ordemProducaoRepositoryRead.GetById(ordemProducaoDto.Id.TryParseReferencia());
            // The output stock comes from the produced product's EstoqueSaida in the DTO.
            ordem.Concluir(usuarioIdentity.NomeUsuario, EstoqueProjection.Morfar(ordemProducaoDto.ProdutoProduzido.EstoqueSaida), OrdemProducaoProjection.Morfar(ordemProducaoDto.Etapas.FirstOrDefault()).Itens, 
                        OrdemProducaoProjection.MorfarCollection(ordemProducaoDto.Etapas.FirstOrDefault().Colaboradores), ordemProducaoDto.Etapas.FirstOrDefault().DataHoraFim);
            
            await _ordemProducaoRepositoryWrite.UpdateAsync(ordem);
            return OrdemProducaoProjection.ProjectedAsDto(ordem);
        }
        
        /// <summary>
        /// Entry point by reference: loads the OrcamentoIndustria and delegates to the private
        /// overload.
        /// </summary>
        public string GerarOrdensProducao(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida, string nomeUsuario)
        {
            var orcamentoIndustria = _orcamentoIndustriaRepositoryRead.GetById(orcamentoIndustriaReferencia.TryParseReferencia());
            return GerarOrdensProducao(orcamentoIndustria, gerarOrdemProducaoMateriaPrimaProduzida, nomeUsuario);
        }

        /// <summary>
        /// Generates one set of top-level orders from a budget, optionally expands them recursively
        /// into raw-material orders, then saves both the orders and the budget. Returns one line
        /// per top-level order built from each order's ToString, joined with newlines.
        /// </summary>
        private string GerarOrdensProducao(OrcamentoIndustria orcamentoIndustria, bool gerarOrdemProducaoMateriaPrimaProduzida, string nomeUsuario)
        {
            // Company product records are only fetched when raw-material orders are requested;
            // otherwise the domain receives an empty list.
            var produtosServicosEmpresa = Enumerable.Empty<ProdutoServicoEmpresa>();
            if (gerarOrdemProducaoMateriaPrimaProduzida)
            {
                // Collects raw-material references from every stage of every budget item's
                // FichaTecnica.
                var produtosServicoReferencia = orcamentoIndustria.Itens
                                                                  .SelectMany(x => x.FichaTecnica.EtapasProducao.SelectMany(e => e.MateriasPrimas.Select(m => m.ProdutoReferencia)));
                produtosServicosEmpresa = _ordemProducaoRepositoryRead.ObterProdutosEmpresa(produtosServicoReferencia);
            }
            
            // The domain builds the orders and draws their numbers through the delegate.
            var ordensGeradas = orcamentoIndustria.GerarOrdensProducao(nomeUsuario, GerarNumeroOrdemProducao, false, produtosServicosEmpresa);
            _ordemProducaoRepositoryWrite.Add(ordensGeradas);

            // Recursion runs before the parent reset below, so descendants inherit whatever parent
            // reference the top-level orders carried at that moment.
            ProcessarOrdemProducaoRecursivamente(gerarOrdemProducaoMateriaPrimaProduzida, ordensGeradas);
            
            foreach (var ordem in ordensGeradas)
            {
                // Top-level orders from a budget end with an empty parent reference, marking them
                // as roots.
                ordem.SetarOrdemProducaoReferenciaParent(ObjectId.Empty);
               
            }
           
            // A second write is needed because the orders were already added before their parent
            // references were cleared.
            _ordemProducaoRepositoryWrite.Update(ordensGeradas);
            
            _orcamentoIndustriaRepositoryWrite.Update(orcamentoIndustria);

            // Only top-level orders appear in the summary; recursively generated orders are not
            // listed.
            return String.Join(Environment.NewLine, ordensGeradas.Select(x => x.ToString()));
        }
        
        /// <summary>
        /// Builds an OrcamentoIndustria from an Orcamento movement and generates production orders
        /// from it. The movement must be an Orcamento (otherwise the as-cast gives null and the
        /// next access throws), and at least one item must be of type ProdutoProduzido.
        /// </summary>
        public string GerarOrdensProducaoMovimentacao(string movimentacaoReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida, string nomeUsuario)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetById(movimentacaoReferencia.TryParseReferencia());
            
            var orcamento = movimentacao as Orcamento;
            // Only produced-product items become budget items; other item types are left out.
            var itensProdutoProduzido = orcamento.Itens.Where(x => x.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido)
                                                 .ToListEmptyWhenNull();

            if (!itensProdutoProduzido.Any())
            {
                throw new Exception("Nenhum item é do tipo 'Produto produzido");
            }
            // Company product records for the selected items, matched below through
            // ProdutoServicoEmpresaReferencia.
            var produtosEmpresa = _ordemProducaoRepositoryRead.ObterProdutosEmpresa(itensProdutoProduzido.Select(x => x.ProdutoServico.ProdutoServicoReferencia));
            // The customer is loaded in full so the new budget carries the person record rather
            // than only its reference.
            var cliente = _pessoaRepositoryRead.GetById(orcamento.Pessoa.PessoaReferencia);
            var itensOrcamento = itensProdutoProduzido.Select(produtoProduzido =>
                                                              {
                                                                  // Each item must have a matching
                                                                  // ProdutoProduzidoEmpresa record; cost and
                                                                  // FichaTecnica come from that record, while sale
                                                                  // price and quantity come from the movement item.
                                                                  var produtoProduzidoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(produtoProduzido.ProdutoServicoEmpresaReferencia)) as ProdutoProduzidoEmpresa;
                                                                  return
                                                                      ItemOrcamentoIndustria.Criar()
                                                                                            .ComProdutoReferencia(
                                                                                                produtoProduzido.ProdutoServico.ProdutoServicoReferencia.ToString())
                                                                                            .ComCodigoInterno(produtoProduzido.ProdutoServico.CodigoInterno)
                                                                                            .ComDescricao(produtoProduzido.ProdutoServico.Descricao)
                                                                                            .ComPrecoVenda(produtoProduzido.PrecoUnitario)
                                                                                            .ComPrecoCusto(produtoProduzidoEmpresa.ValorCusto)
                                                                                            .ComFichaTecnica(produtoProduzidoEmpresa.FichaTecnica)
                                                                                            .ComQuantidade(produtoProduzido.Quantidade)
                                                                                            .Build();
                                                              }).ToListEmptyWhenNull();
            // The new budget gets its own number from the budget sequence of the movement's
            // company.
            var numero = _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaOrcamentoIndustria>(movimentacao.EmpresaReferencia);
            // Emission date and observation are copied from the Orcamento, and its
            // DataHoraPrevisao becomes the budget's validity date.
            var orcamentoIndustria = FluentFactory<OrcamentoIndustriaFactory>
                                        .Init()
                                        .SetarNumero(numero)
                                        .SetarDataHoraEmissao(orcamento.DataHoraEmissao)
                                        .SetarDataHoraValidade(orcamento.DataHoraPrevisao)
                                        .SetarEmpresaReferencia(orcamento.EmpresaReferencia.ToString())
                                        .SetarNomeUsuario(nomeUsuario)
                                        .SetarPessoa(cliente)
                                        .SetarItens(itensOrcamento)
                                        .SetarObservacao(orcamento.Observacao)
                                        .Criar();
            // Links the new budget back to the source movement before orders are generated from
            // it.
            orcamentoIndustria.ComMovimentacaoReferencia(orcamento, nomeUsuario);
            var ordensGeradas = GerarOrdensProducao(orcamentoIndustria, gerarOrdemProducaoMateriaPrimaProduzida, nomeUsuario);
            // The same summary text that is returned is also recorded on the Orcamento, which is
            // then saved.
            orcamento.AdicionarOrdensGeradas(ordensGeradas, nomeUsuario);

            _movimentacaoRepositoryWrite.Update(orcamento);

            return ordensGeradas;
        }
        
        public OrdemProducaoDto ObterOrdemProducaoDto(string estoqueOrdemProducaoReferencia)
        {
            // Looks up an order by reference and projects it without any change.
            return OrdemProducaoProjection.ProjectedAsDto(_ordemProducaoRepositoryRead.GetById(estoqueOrdemProducaoReferencia.TryParseReferencia()));
        }

        public OrdemDesmontagemDto ObterOrdemDesmontagemDto(string ordemProducaoReferencia)
        {
            var ordemProducao = _ordemProducaoRepositoryRead.GetById(ordemProducaoReferencia.TryParseReferencia());

            // The domain works out which items can be disassembled; the projection combines them
            // with the order.
            var itensDesmontagem = ordemProducao.ObterItensDesmontagem();

            return OrdemProducaoProjection.ProjectedAsOrdemDesmontagemDto(ordemProducao, itensDesmontagem);
        }

        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> SalvarControleEtapa(Dto.Industrias.OrdensProducao.OrdemProducaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Stage control is applied to the stored order, not to an order mapped from the DTO,
            // so fields outside the stages and output stock keep their stored values.
            var ordemProducaoBase = _ordemProducaoRepositoryRead.GetById(dto.Id.TryParseReferencia());
            
            // All DTO stages are mapped and passed together with the produced product's output
            // stock.
            ordemProducaoBase.ControlarEtapas(OrdemProducaoProjection.MorfarCollection(dto.Etapas), EstoqueProjection.Morfar(dto.ProdutoProduzido.EstoqueSaida), usuarioIdentity.NomeUsuario);            
            await _ordemProducaoRepositoryWrite.UpdateAsync(ordemProducaoBase);

            return OrdemProducaoProjection.ProjectedAsDto(ordemProducaoBase);
        }

        public async Task<Dto.Industrias.OrdensProducao.OrdemProducaoDto> SalvarDesmontagem(OrdemDesmontagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var ordemProducao = _ordemProducaoRepositoryRead.GetById(dto.OrdemProducaoReferencia.TryParseReferencia());
            // The disassembly DTO is mapped and applied by the domain, then the whole order is
            // saved.
            ordemProducao.Desmontar(OrdemProducaoProjection.Morfar(dto), usuarioIdentity.NomeUsuario);
            
            await _ordemProducaoRepositoryWrite.UpdateAsync(ordemProducao);

            return OrdemProducaoProjection.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Traceability: finds the order of the user's company that produced the given product into
        /// the given stock entry, and lists the raw materials it used together with the movements
        /// behind tracked stock. Throws when no order matches.
        /// </summary>
        public RastreabilidadeOrdemProducaoDto ObterOrdemProducaoPorEstoqueReferencia(string estoqueReferencia, string produtoServicoId, IUsuarioIdentity usuarioIdentity)
        {
            // Filters are nested: company, then produced product, then the stock entry reference.
            var specification = OrdemProducaoSpecification.PorItemEstoque(OrdemProducaoSpecification.PorProdutoProduzido(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(usuarioIdentity.IdEmpresa), produtoServicoId), estoqueReferencia);
            var page = _ordemProducaoRepositoryRead.FindOne(specification);

            if (page.IsNull())
            {
                throw new Exception("Não existe ordem de produção para este item de estoque.");
            }

            // Header fields are copied from the order, with empty strings in place of null text
            // values.
            var dto = new RastreabilidadeOrdemProducaoDto
            {
                Descricao = page.Descricao.ToStringEmptyWhenNull(),
                ProdutoProduzidoEstoque = EstoqueProjection.ProjectedAsDto(page.ProdutoProduzidoEstoque),
                DataHoraEmissao = page.DataHoraEmissao,
                Numero = page.Numero,
                Situacao = page.Situacao.Descricao.ToStringEmptyWhenNull(),
                ProdutoProduzidoEstoqueToTextRelatorio = page.ToTextRelatorio.ToStringEmptyWhenNull()
            };


            // Only stage items that have stock with a positive quantity count as consumed raw
            // materials.
            var itensListaTecnica = page.Etapas.SelectMany(x => x.Itens).Where(x => x.Estoque != null && x.Estoque.Quantidade > 0).ToListEmptyWhenNull();
            // Grouping by product keeps all stock lines of one raw material together; the first
            // item of each group supplies unit and description.
            var itensListaTecnicaAgrupada = itensListaTecnica.GroupBy(x => x.ProdutoReferencia).ToListEmptyWhenNull();
            // Items whose stock is an EstoqueBaseMovimentacao carry individual entries that can be
            // traced to movements.
            var itensListaTecnicaEstorno = itensListaTecnica.Where(x => x.Estoque is EstoqueBaseMovimentacao).ToListEmptyWhenNull();
            // The movement query runs only when tracked items exist; it filters by company, by the
            // tracked products and by the ids of their stock entries.
            var movimentacoesEstoquesMovimentados = itensListaTecnicaEstorno.Any()
                                                        ? _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorItemEstoque(MovimentacaoSpecification.PorProdutoServicoReferencia(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                                                                         itensListaTecnicaEstorno.Select(x => x.ProdutoReferencia)), 
                                                                                         itensListaTecnicaEstorno.Select(x => x.Estoque).OfType<EstoqueBaseMovimentacao>().SelectMany(x => x.Itens).Select(x => x.Id)))
                                                        : Enumerable.Empty<Movimentacao>();
            var itensDesmontagens = new List<RastreabilidadeOrdemProducaoItemMateriaPrimaDto>();
            foreach (var materiaGroup in itensListaTecnicaAgrupada)
            {
                // Every item in a group shares the same ProdutoReferencia, so the first one is
                // enough for unit and description.
                var materiaPrima = materiaGroup.FirstOrDefault();
                foreach (var estoque in materiaGroup.Select(x => x.Estoque))
                {
                    // Untracked stock produces one line with its whole quantity and no movement
                    // data.
                    if (estoque.IsNot<EstoqueBaseMovimentacao>())
                    {
                        itensDesmontagens.Add(new RastreabilidadeOrdemProducaoItemMateriaPrimaDto
                        {
                            UnidadeMedida = materiaPrima.UnidadeMedida.ToStringEmptyWhenNull(),
                            ProdutoDescricao = materiaPrima.ProdutoDescricao.ToStringEmptyWhenNull(),
                            QuantidadeUtilizada = estoque.Quantidade,
                        });
                    }
                    else
                    {
                        // Tracked stock produces one line per entry with quantity above zero.
                        // Example: a tracked stock with entries of 2, 0 and 3 yields two lines, 2
                        // and 3, while an untracked stock of 5 in the same group adds one line of
                        // 5.
                        foreach (var item in ((EstoqueBaseMovimentacao) estoque).Lista.Where(x => x.Quantidade > 0))
                        {
                            // The first loaded movement is used whose product item matches this
                            // raw material and whose tracked stock contains this entry's id.
                            var movimentacaoItem = movimentacoesEstoquesMovimentados.FirstOrDefault(x => x.Itens.OfType<IItemProduto>().Any(i => i.ProdutoServico.ProdutoServicoReferencia.Equals(materiaPrima.ProdutoReferencia) && i.EstoqueMovimentacao is EstoqueBaseMovimentacao && ((EstoqueBaseMovimentacao)i.EstoqueMovimentacao).Itens.Any(e => e.Id.Equals(item.Id))));
                            var itemRespostaDto = new RastreabilidadeOrdemProducaoItemMateriaPrimaDto
                            {
                                UnidadeMedida = materiaPrima.UnidadeMedida.ToStringEmptyWhenNull(),
                                ProdutoDescricao = materiaPrima.ProdutoDescricao.ToStringEmptyWhenNull(),
                                QuantidadeUtilizada = item.Quantidade,
                                InformacaoEstoque = item.ObterInformacoesAdicionaisProduto(),
                                
                            };
                            // Movement fields stay unset when no movement matches the entry.
                            if (movimentacaoItem.IsNotNull())
                            {
                                itemRespostaDto.MovimentacaoDataEmissao = movimentacaoItem.DataHoraEmissao;
                                itemRespostaDto.MovimentacaoNumero = movimentacaoItem.Numero;
                                itemRespostaDto.MovimentacaoPessoaNome =
                                    movimentacaoItem.Pessoa.Nome
                                                    .ToStringEmptyWhenNull()
                                                    .RemoverCaracteresNaoImprimiveis();
                                itemRespostaDto.MovimentacaoPessoaDocumento = movimentacaoItem.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull();
                                itemRespostaDto.MovimentacaoTipo = movimentacaoItem.Tipo.RetornarDescricao();
                            }
                            itensDesmontagens.Add(itemRespostaDto);
                        }
                    }
                }
            }

            // Lines keep their grouping order: all lines for one raw material come before the next
            // one.
            dto.MateriasPrimas = itensDesmontagens;
            return dto;
        }

				/// <summary>
				/// Draws the next SequenciaOrdemProducao value for a company; also passed as a
				/// delegate to the domain so each generated order gets its own number.
				/// </summary>
				private long GerarNumeroOrdemProducao(ObjectId idEmpresa)
				{
						return _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaOrdemProducao>(idEmpresa);
				}
    }
}
