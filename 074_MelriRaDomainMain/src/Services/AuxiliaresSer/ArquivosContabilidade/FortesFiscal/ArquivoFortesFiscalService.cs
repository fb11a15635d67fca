/*
 * Gathers the movements, participants, products, inventory, production, fuel, transport, PAF-ECF
 * and settlement data of one company and period, and feeds them to the Fortes Fiscal file builder,
 * which returns the file lines. Some data is fetched up front and passed in as collections. Other
 * data is handed over as delegates that the builder calls while it builds. Two instance fields
 * carry state between these steps: the movement list, which the product lookup reads afterwards,
 * and the last generated inventory, which is reused for repeated requests with the same date.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal
{
    /// <summary>
    /// Read-only service; every repository is used only for queries, and the only state it changes
    /// is its own two cache fields.
    /// </summary>
    [DoNotVirtualize]
    public class ArquivoFortesFiscalService : IArquivoFortesFiscalService
    {
        /// <summary>
        /// Each repository below is injected once in the constructor and used by exactly one lookup
        /// method further down.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IInventarioService _inventarioService;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;
        private readonly IRepositoryRead<DeclaracaoExportacao> _declaracaoExportacaoRepositoryRead;
        private readonly IRepositoryRead<Folha> _folhaRepositoryRead;
        private readonly IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> _descontinuidadeEncerranteRepositoryRead;
        private readonly IRepositoryRead<Tanque> _tanqueRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly IRepositoryRead<Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IRepositoryRead<ParcelaPagamento> _pagamentoRepositoryRead;
        private readonly IRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        /// <summary>
        /// Last inventory produced by ObterEstoqueEscriturado, kept so repeated builder callbacks
        /// with the same date do not regenerate it.
        /// </summary>
        private MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario.Inventario _inventario;
        /// <summary>
        /// Set by ObterMovimentacoes and read by ObterListaProdutosEmpresa, so movements must be
        /// loaded before products are resolved.
        /// </summary>
        private IEnumerable<Movimentacao> _movimentacoes;

        /// <summary>
        /// Stores the injected read repositories and the inventory service; no queries run until
        /// GerarArquivo is called.
        /// </summary>
        public ArquivoFortesFiscalService(
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IInventarioService inventarioService,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead,
            IRepositoryRead<DeclaracaoExportacao> declaracaoExportacaoRepositoryRead,
            IRepositoryRead<Folha> folhaRepositoryRead,
            IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadeEncerranteRepositoryRead,
            IRepositoryRead<Tanque> tanqueRepositoryRead,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead,
            IRepositoryRead<Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead,
            IRepositoryRead<ParcelaPagamento> pagamentoRepositoryRead,
            IRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _inventarioService = inventarioService;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _declaracaoExportacaoRepositoryRead = declaracaoExportacaoRepositoryRead;
            _folhaRepositoryRead = folhaRepositoryRead;
            _descontinuidadeEncerranteRepositoryRead = descontinuidadeEncerranteRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _pagamentoRepositoryRead = pagamentoRepositoryRead;
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
        }

        /// <summary>
        /// Returns the generated file content as lines; any failure is logged and rethrown, so
        /// callers get either a full result or the exception.
        /// </summary>
        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros, IUsuarioIdentity usuarioIdentity)
        {
            // Taken from GetInstance and disposed in the finally block, so it is released whether
            // the build succeeds or throws.
            var fortesFiscalBuilder = ArquivoFortesFiscalBuilder.GetInstance();
            ArquivoFortesFiscal arquivo;

            // Arguments in the fluent chain are evaluated left to right, so ObterMovimentacoes
            // fills _movimentacoes before ObterProdutosServicosEmpresa reads it; moving
            // ComProdutosServicosEmpresa ahead of ComMovimentacoes would break the product lookup.
            try
            {
                // Methods passed without parentheses (participants, movement by id, production
                // orders, payments) and the lambdas are delegates the builder calls later; the
                // others are queried here before Build runs. The estoque lambda fixes the
                // inventory date and value mode from the parameters, while the inventario lambda
                // takes both from its argument x.
                arquivo = fortesFiscalBuilder.ComParametros(parametros)
                                          .ComMovimentacoes(ObterMovimentacoes(parametros))
                                          .ComActionObterParticipantes(ObterParticipantes)
                                          .ComProdutosServicosEmpresa(ObterProdutosServicosEmpresa(parametros))
                                          .ComActionObterMovimentacaoPorId(ObterMovimentacaoPorId)
                                          .ComActionObterEstoqueEscriturado(() => ObterEstoqueEscriturado(parametros.FortesFiscal.DataInventario, parametros.FortesFiscal.ValorEscriturarInventario, usuarioIdentity))
                                          .ComActionObterOrdensProducao(ObterOrdensProducao)
                                          .ComActionObterDesmontagens(ObterOrdensDesmontadas)
                                          .ComDeclaracoesExportacao(ObterDeclaracoesExportacao(parametros))
                                          .ComMovimentoDiarioCombustiveis(ObterFolhasLivrosCombustiveis(parametros))
                                          .ComDescontinuidadesEncerrante(ObterDescontinuidadeEncerrantesPlaca(parametros))
                                          .ComTanques(ObterTanquesAtivos(parametros))
                                          .ComRegistrosR(ObterRegistrosR(parametros.DataInicial.Date, parametros.DataFinal.ToFinalDia(), usuarioIdentity.IdEmpresa.TryParseReferencia()))
                                          .ComActionGerarInventario((x) => ObterEstoqueEscriturado(x.Data, x.ValorEscriturarInventario, usuarioIdentity))
                                          .ComConhecimentosTransporteEletronicos(ObterConhecimentosTransporteEletronicos(parametros.DataInicial, parametros.DataFinal, usuarioIdentity.IdEmpresa.TryParseReferencia()))
                                          .ComConhecimentosTransporte(ObterMovimentacoesCtrc(parametros.DataInicial, parametros.DataFinal, usuarioIdentity.IdEmpresa.TryParseReferencia()))
                                          .ComActionObterMovimentacoesPorListaIds(ObterMovimentacoesPorListaIds)
                                          .ComActionObterPagamentosRecebimentos(ObterPagamentosRecebimentos)
                                          .Build()
                                          .Salvar();
            }
            catch (Exception e)
            {
                // The exception is logged with its original stack and rethrown unchanged by the
                // bare throw.
                LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Fortes Fiscal.", e);
                throw;
            }
            finally
            {
                // Runs after a successful Salvar and also after a failure, before the exception
                // leaves the method.
                fortesFiscalBuilder.Dispose();
            }

            // Reached only when the try block finished, so arquivo is always assigned here.
            return arquivo.ConteudoArquivo;
        }

        /// <summary>
        /// Picks the movement query by file type and caches the result in _movimentacoes. All three
        /// queries keep only movements of the company whose situation is Concluido, Cancelado or
        /// Denegado.
        /// </summary>
        private IEnumerable<Movimentacao> ObterMovimentacoes(ParametrosArquivoContabilidade parametros)
        {
            // Fiscal file: every movement type. Purchase notes are matched by entry/exit date and
            // time, and all other types by emission date, so a purchase issued before the period
            // but received inside it is included.
            if (parametros.FortesFiscal.TipoArquivo == TipoArquivoFortes.Fiscal)
                _movimentacoes = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.And(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(parametros.EmpresaReferencia),
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Concluido>(),
                                MovimentacaoSpecification.Or(
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Cancelado>(),
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Denegado>())),
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(parametros.DataInicial, parametros.DataFinal)),
                                MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>( MovimentacaoSpecification.PorDataEmissao(parametros.DataInicial, parametros.DataFinal))))
                        )).ToListEmptyWhenNull();

            // Entry file: the same status and date rules as the fiscal file, narrowed to
            // NotaFiscalCompra and NotaFiscalEletronicaEntrada.
            if (parametros.FortesFiscal.TipoArquivo == TipoArquivoFortes.Entradas)
                _movimentacoes = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.And(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(parametros.EmpresaReferencia),
                                MovimentacaoSpecification.Or(
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Concluido>(),
                                    MovimentacaoSpecification.Or(
                                        MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Cancelado>(),
                                        MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Denegado>()))),
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(parametros.DataInicial, parametros.DataFinal)),
                                MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification.PorDataEmissao(parametros.DataInicial, parametros.DataFinal)))),
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(),
                            MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>()
                        )));

            // Exit file: emission date only, limited to seven sale document types: the two fiscal
            // coupon types, NFC-e, outgoing NF-e, manual notes, service notes and RegistroVenda.
            if (parametros.FortesFiscal.TipoArquivo == TipoArquivoFortes.Saidas)
                _movimentacoes = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.And(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(parametros.EmpresaReferencia),
                                MovimentacaoSpecification.Or(
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Concluido>(),
                                    MovimentacaoSpecification.Or(
                                        MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Cancelado>(),
                                        MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Denegado>()))),
                            MovimentacaoSpecification.PorDataEmissao(parametros.DataInicial, parametros.DataFinal)),
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.Or(
                                    MovimentacaoSpecification.Or(
                                        MovimentacaoSpecification.Or(
                                            MovimentacaoSpecification.Or(
                                                MovimentacaoSpecification.PorTipo<CupomFiscal>(),
                                                MovimentacaoSpecification.PorTipo<CupomFiscalEletronico>()),
                                            MovimentacaoSpecification.PorTipo<NotaFiscalConsumidorEletronica>()),
                                        MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaSaida>()),
                                        MovimentacaoSpecification.PorTipo<NotaFiscalManual>()),
                                        MovimentacaoSpecification.PorTipo<NotaFiscalServico>()),
                                        MovimentacaoSpecification.PorTipo<RegistroVenda>()
                        )));

            // The same sequence is stored in the field and also returned to the builder.
            return _movimentacoes;
        }

        /// <summary>
        /// Converts each string reference with TryParseReferencia and loads every person whose Id
        /// is in that set in one query.
        /// </summary>
        private IEnumerable<Pessoa> ObterParticipantes(IEnumerable<string> participantesReferencias)
            => _pessoaRepositoryRead.GetIn(x => x.Id, participantesReferencias.Select(x => x.TryParseReferencia()));

        /// <summary>
        /// Builds the product list for the file. When the IIV record is requested, it also adds
        /// every company product included on or before the inventory date, so products with stock
        /// but no movement in the period still appear.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresa(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
        {
            var produtosIdsCompostosProduzidos = new List<ObjectId>();

            // Without GerarRegistroIiv the extra list stays empty, and only products used in
            // movements (plus their components) are loaded.
            if (parametros.FortesFiscal.GerarRegistroIiv)
            {
                ISpecification<ProdutoServico> produtosQuerySpecification = ProdutoServicoSpecifications.PorDataInclusaoMenorIgual(parametros.FortesFiscal.DataInventario);

                // Only ProdutoEmpresa instances are kept via OfType; other product or service
                // kinds returned by the query are dropped.
                produtosIdsCompostosProduzidos.AddRange((from ProdutoEmpresa produto in _produtoServicoEmpresaRepositoryRead.Find(produtosQuerySpecification, parametros.EmpresaReferencia).OfType<ProdutoEmpresa>().ToListEmptyWhenNull()
                                                         select produto.Id));
            }

            // ObterListaProdutosEmpresa reads _movimentacoes, so this method depends on
            // ObterMovimentacoes having run first.
            return ObterListaProdutosEmpresa(parametros, produtosIdsCompostosProduzidos);
        }

        /// <summary>
        /// Resolves products in two rounds: first the company products referenced by movement items
        /// or by the extra id list, then the products those items are built from. Example: an item
        /// X that is a composition of A and B yields X, A and B.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> ObterListaProdutosEmpresa(ParametrosArquivoContabilidade parametros, List<ObjectId> produtosIdsCompostosProduzidos)
        {
            // Collects the product reference of every item of every loaded movement, removes
            // duplicates, and merges in the inventory ids.
            var idsProdutosMovimentacoes = _movimentacoes.SelectMany(x => x.ItensBase.Select(y => y.ProdutoServicoEmpresaReferencia)).Distinct().ToListEmptyWhenNull().Union(produtosIdsCompostosProduzidos);

            // First round: looks up company products by their own ids, limited to the company.
            var produtosFormacao = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(parametros.EmpresaReferencia), idsProdutosMovimentacoes.Distinct()));

            // For compositions, takes each component's ProdutoReferencia, which points at the base
            // product rather than at a company product.
            var produtosIdsCompostos = from ComposicaoEmpresa composicao in produtosFormacao.OfType<ComposicaoEmpresa>()
                                       from componente in composicao.Composicao.Componentes
                                       select componente.ProdutoReferencia;

            // For produced products, walks every production step of the technical sheet and takes
            // each raw material's product reference.
            var produtosIdsProduzidos = from ProdutoProduzidoEmpresa produzido in produtosFormacao.OfType<ProdutoProduzidoEmpresa>()
                                        from etapa in produzido.FichaTecnica.EtapasProducao
                                        from materiaPrima in etapa.MateriasPrimas
                                        select materiaPrima.ProdutoReferencia;

            // Second round uses PorProdutosServicosReferencia, matching on the base product
            // reference the components carry. Only one level is expanded, so components of a
            // component are not loaded here.
            var produtos = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorProdutosServicosReferencia(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(parametros.EmpresaReferencia), produtosIdsCompostos.Union(produtosIdsProduzidos)));

            // Merges both rounds and keeps one entry per Id, since an item can also be a component
            // of another item.
            return produtosFormacao.Union(produtos).DistinctBy(x => x.Id);
        }

        /// <summary>
        /// Builder callback for fetching a single movement; the string is converted with
        /// TryParseReferencia before the lookup.
        /// </summary>
        public Movimentacao ObterMovimentacaoPorId(string id) => _movimentacaoRepositoryRead.GetById(id.TryParseReferencia());

        /// <summary>
        /// Batch form of the lookup above: loads all movements whose Id is in the converted list in
        /// one query.
        /// </summary>
        public IEnumerable<Movimentacao> ObterMovimentacoesPorListaIds(IEnumerable<string> ids) => _movimentacaoRepositoryRead.GetIn(x => x.Id, ids.Select(x => x.TryParseReferencia()));

        /// <summary>
        /// Returns the inventory for a date, generating it only when none is cached or the cached
        /// one has another date. Example: calls for the 31st, then the 31st, then the 30th generate
        /// twice and reuse once.
        /// </summary>
        private MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario.Inventario ObterEstoqueEscriturado(DateTime data, MelriRa.Infrastructure.Crosscutting.Enum.ValorEscriturarInventario valorEscriturar, IUsuarioIdentity usuarioIdentity)
        {

            // The cache is keyed only on the date, so a second call with the same date returns the
            // cached inventory even if valorEscriturar differs.
            if (!_inventario.IsNotNull() || (_inventario.IsNotNull() && !_inventario.Data.Equals(data)))
            {
                // Inventory is limited to active products and uses the requested value mode.
                MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario.ParametrosArquivoInventario parametrosArquivoInventario = ParametrosArquivoInventario.Criar().ComData(data).ComValorEscriturar(valorEscriturar).ComMostrarSomenteProdutosAtivos(true);

                // The service result is cast to Inventario, so it has to return that concrete type
                // or the cast throws.
                _inventario = (MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario.Inventario)_inventarioService.GerarArquivoInventario(parametrosArquivoInventario, usuarioIdentity.IdEmpresa.TryParseReferencia());
            }

            // Returns the freshly generated inventory, or the cached one when the date matched.
            return _inventario;
        }

        /// <summary>
        /// Production orders of the company not in AguardandoFinalizacao whose step start or step
        /// end falls in the period; an order that only started or only finished in the period
        /// qualifies.
        /// </summary>
        private IEnumerable<OrdemProducao> ObterOrdensProducao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
            => _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.And(
                OrdemProducaoSpecification.PorSituacaoDiferente(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(parametros.EmpresaReferencia), SituacaoOrdemProducao.AguardandoFinalizacao),
                OrdemProducaoSpecification.Or(OrdemProducaoSpecification.PorEtapaDataHoraInicio(parametros.DataInicial, parametros.DataFinal),
                OrdemProducaoSpecification.PorEtapaDataHoraFim(parametros.DataInicial, parametros.DataFinal))));

        /// <summary>
        /// Disassembled orders of the company whose disassembly started or ended within the period.
        /// </summary>
        private IEnumerable<OrdemProducao> ObterOrdensDesmontadas(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
            => _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.And(
                OrdemProducaoSpecification.PorDesmontado(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(parametros.EmpresaReferencia)),
                OrdemProducaoSpecification.Or(OrdemProducaoSpecification.PorDesmontadoDataHoraInicio(parametros.DataInicial, parametros.DataFinal),
                OrdemProducaoSpecification.PorDesmontadoDataHoraFim(parametros.DataInicial, parametros.DataFinal))));

        /// <summary>
        /// Active export declarations of the company averaged in the period. DataInicial is cut to
        /// midnight by Date, and DataFinal passes through ToFinalDia before the comparison.
        /// </summary>
        private IEnumerable<DeclaracaoExportacao> ObterDeclaracoesExportacao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametrosArquivo)
            => _declaracaoExportacaoRepositoryRead.GetByFields(
                exp => exp.EmpresaReferencia.Equals(parametrosArquivo.EmpresaReferencia),
                exp => exp.Ativo,
                exp => exp.DataAverbacao >= parametrosArquivo.DataInicial.Date && exp.DataAverbacao <= parametrosArquivo.DataFinal.ToFinalDia());

        /// <summary>
        /// Active fuel movement book pages of the company in the period, with the same Date and
        /// ToFinalDia handling of the limits as the export declarations.
        /// </summary>
        private IEnumerable<Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel.Folha> ObterFolhasLivrosCombustiveis(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
            => _folhaRepositoryRead.Find(FolhaSpecifications.PorAtivo(FolhaSpecifications.PorPeriodo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(parametros.EmpresaReferencia), parametros.DataInicial.Date, parametros.DataFinal.ToFinalDia())));

        /// <summary>
        /// Meter discontinuities of the company in the period, using the same date bounds as the
        /// fuel book pages.
        /// </summary>
        private IEnumerable<Aggregates.AuxiliaresAgg.Abastecimentos.DescontinuidadeEncerranteSubstituicaoPlaca> ObterDescontinuidadeEncerrantesPlaca(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
            => _descontinuidadeEncerranteRepositoryRead.Find(DescontinuidadeEncerranteSpecifications.PorPeriodo(EntityBaseEmpresaSpecification<DescontinuidadeEncerranteSubstituicaoPlaca>.PorEmpresa(parametros.EmpresaReferencia), parametros.DataInicial.Date, parametros.DataFinal.ToFinalDia()));

        /// <summary>
        /// Every active tank of the company, with no date filter, because tanks are registry data
        /// rather than period movements.
        /// </summary>
        private IEnumerable<Tanque> ObterTanquesAtivos(ParametrosArquivoContabilidade parametros)
             => _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(parametros.EmpresaReferencia));

        /// <summary>
        /// PAF-ECF records of the company with a movement date in the range, limited to R02 and R03
        /// types.
        /// </summary>
        private IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf.RegistroPafEcf> ObterRegistrosR(DateTime dataInicial, DateTime dataFinal, ObjectId empresaReferencia)
            => _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf.RegistroPafEcf>(
                RegistroPafEcfSpecifications.And(
                    RegistroPafEcfSpecifications.PorEmpresa(RegistroPafEcfSpecifications.PorDataMovimento(dataInicial, dataFinal), empresaReferencia),
                    RegistroPafEcfSpecifications.Or(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(),
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>())));

        /// <summary>
        /// CT-e documents of the company issued in the period with situation code 2, 4, 7 or 12.
        /// The dates are passed as given, without the Date and ToFinalDia adjustment used above.
        /// </summary>
        private IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico> ObterConhecimentosTransporteEletronicos(DateTime dataInicial, DateTime dataFinal, ObjectId empresaReferencia)
            => _conhecimentoTransporteEletronicoRepositoryRead.Find(ConhecimentoTransporteEletronicoSpecification.And(ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(EntityBaseEmpresaSpecification<Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico>.PorEmpresa(empresaReferencia), dataInicial, dataFinal),
                ConhecimentoTransporteEletronicoSpecification.Or(
                    ConhecimentoTransporteEletronicoSpecification.Or(
                        ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.PorSituacao(2),
                                                                         ConhecimentoTransporteEletronicoSpecification.PorSituacao(12)),
                                                                         ConhecimentoTransporteEletronicoSpecification.PorSituacao(4)),
                                                                         ConhecimentoTransporteEletronicoSpecification.PorSituacao(7))));

        /// <summary>
        /// Active CTRC uses of the company whose usage date lies in the period and whose situation,
        /// cast to int, is 0 or 6; the dates are compared as given.
        /// </summary>
        private IEnumerable<MovimentacaoCtrc> ObterMovimentacoesCtrc(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
            => _movimentacaoCtrcRepositoryRead.GetByFields(
                x => x.EmpresaReferencia.Equals(idEmpresa),
                x => x.Ativo,
                x => x.DataUtilizacao >= dataInicial && x.DataUtilizacao <= dataFinal && ((int)x.Situacao == 0 || (int)x.Situacao == 6));

        /// <summary>
        /// Loads only settled installments with the given ids; the type picks the repository, and
        /// any type other than ParcelaPagamento is looked up as a receipt.
        /// </summary>
        private IEnumerable<Parcela> ObterPagamentosRecebimentos(IEnumerable<ObjectId> ids, Type tipo)
            => tipo == typeof(ParcelaPagamento) ?
                _pagamentoRepositoryRead.Find(ParcelaSpecification<ParcelaPagamento>.PorSituacaoQuitada(ParcelaSpecification<ParcelaPagamento>.PorId(ids.ToArray())))
                : _recebimentoRepositoryRead.Find(ParcelaSpecification<ParcelaRecebimento>.PorSituacaoQuitada(ParcelaSpecification<ParcelaRecebimento>.PorId(ids.ToArray())));
    }
}
