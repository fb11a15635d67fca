/*
 * Builds a SPED Fiscal file for one company and date range. The public GerarSpedFiscal runs a
 * series of private repository queries, each narrowing its records by company, period and status,
 * and hands the results to ArquivoSpedFiscalBuilder, whose GerarArquivo and SalvarAquivo steps
 * produce the strings it returns. Most queries depend only on the parameters, but the product list
 * is derived from the fetched movements and tanks, the produced products from the production
 * orders, and the fixed-asset products from a separate, wider movement query. The EscriturarBlocoD
 * and EscriturarBlocoG flags switch whole queries off, and several repositories go to the builder
 * itself so it can look records up on demand.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Gathers the data for one SPED Fiscal generation and delegates the file layout to
    /// ArquivoSpedFiscalBuilder; the class keeps no state between calls beyond the injected
    /// repositories, so each call to GerarSpedFiscal queries everything afresh.
    /// </summary>
    [DoNotVirtualize]
    public class SpedFiscalService : ISpedFiscalService
    {
        /// <summary>
        /// Used both here, for the period movements and the fixed-asset entries, and by the
        /// builder, which receives this same instance through ComMovimentacaoRepositorioRead.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        /// <summary>
        /// Resolves product references from movement items into full ProdutoServicoEmpresa records,
        /// and also loads the produced products for production orders.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        /// <summary>
        /// Read without any filter: every TributacaoEstadual record is loaded, not only those of
        /// the company being reported.
        /// </summary>
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;

        private readonly IRepositoryEmpresaRead<Inutilizacao> _inutilizacaoRepositoryRead;

        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;

        private readonly IRepositoryEmpresaRead<DeclaracaoExportacao> _declaracaoExportacaoRepositoryRead;

        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;

        private readonly IRepositoryRead<Folha> _folhaRepositoryRead;

        private readonly IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> _descontinuidadeEncerranteRepositoryRead;

        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;

        private readonly IRepositoryRead<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;

        /// <summary>
        /// Not queried in this class; it is handed to the builder, which does its own lookups with
        /// it.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;

        private readonly IRepositoryRead<Conta> _contaRepositoryRead;

        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;

        private readonly IRepositoryRead<AgenciaBoleto> _agenciaRepositoryRead;

        /// <summary>
        /// Only passed to the builder through ComProdutoServicoRepositorioRead; this class never
        /// writes through it.
        /// </summary>
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        private readonly IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> _ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;

        /// <summary>
        /// Supplies the active chart-of-accounts entries, which are loaded without a company
        /// filter.
        /// </summary>
        private readonly IRepositoryRead<PlanoContaContabil> _planoContaContabilRepositoryRead;

        /// <summary>
        /// Stores each injected repository as given, with no null check here, so a missing
        /// dependency only shows up when the query or builder step that uses it runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SpedFiscalService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                 IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                 IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
                                 IRepositoryEmpresaRead<Inutilizacao> inutilizacaoRepositoryRead,
                                 IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead,
                                 IRepositoryEmpresaRead<DeclaracaoExportacao> declaracaoExportacaoRepositoryRead,
                                 IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
                                 IRepositoryRead<Folha> folhaRepositoryRead,
                                 IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadeEncerranteRepositoryRead,
                                 ITanqueRepositoryRead tanqueRepositoryRead,
                                 IRepositoryRead<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead,
                                 IPessoaRepositoryRead pessoaRepositoryRead,
                                 IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead,
                                 IRepositoryRead<Conta> contaRepositoryRead,
                                 IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead,
                                 IRepositoryRead<AgenciaBoleto> agenciaRepositoryRead,
                                 IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
                                 IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead,
                                 IRepositoryRead<PlanoContaContabil> planoContaContabilRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _declaracaoExportacaoRepositoryRead = declaracaoExportacaoRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _folhaRepositoryRead = folhaRepositoryRead;
            _descontinuidadeEncerranteRepositoryRead = descontinuidadeEncerranteRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            _agenciaRepositoryRead = agenciaRepositoryRead;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead = ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;
            _planoContaContabilRepositoryRead = planoContaContabilRepositoryRead;
        }

        /// <summary>
        /// Collects every data set for the period and company, then chains them into the builder.
        /// Queries that feed later ones must run first: movements and tanks before products,
        /// production orders before produced products, fixed-asset entries before fixed-asset
        /// products. The builder chain must start with Init, and GerarArquivo must come before
        /// SalvarAquivo, whose result is what this method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<string> GerarSpedFiscal(ParametrosArquivoSpedFiscal parametros, Pessoa empresa, IInventarioService
inventarioService, IUsuarioIdentity usuarioIdentity)
        {
            // The company id is passed here as a string, while most other queries below take the
            // ObjectId itself.
            var movimentacoes = ObterMovimentacoes(parametros.DataInicial, parametros.DataFinal, empresa.Id.ToStringEmptyWhenDefault());

            // Tanks are loaded before products because the products attached to their pumps'
            // nozzles are merged into the product list.
            var tanques = ObterTanques(empresa.Id);

            // Products come from two sources, the items of the period movements and the tank
            // nozzles, so a fuel product with no movement in the period is still present.
            var produtosServicosEmpresa = ObterProdutosServicosEmpresa(movimentacoes, tanques, usuarioIdentity);

            var tributacoesEstaduais = ObterTributacoesEstaduais();

            var inutilizacoes = ObterInutilizacoes(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            var ctrcs = ObterCtrcs(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            var declaracoesExportacao = ObterDeclaracoesExportacao(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            var folhasLmc = ObterFolhasLmc(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            var descontinuidadesEncerrante =
                ObterDescontinuidadesEncerrantes(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            // Transport documents are only queried when block D is to be written; otherwise an
            // empty sequence is used, so the builder gets no CT-e records at all.
            var ctes =
                parametros.EscriturarBlocoD
                        ? ObterCtes(parametros.DataInicial, parametros.DataFinal, empresa.Id)
                        : Enumerable.Empty<ConhecimentoTransporteEletronico>();

            var desmontagens = ObterDesmontagens(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            var ordensProducao = ObterOrdensProducao(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            // Depends on ordensProducao: the ids of the products these orders produce drive the
            // lookup.
            var produtosProduzidos = ObterProdutosProduzidos(ordensProducao);

            // With block G enabled, the entry window starts 48 months before DataInicial; for a
            // one-month period this spans that month plus the four preceding years, so assets
            // bought long before the period can still be reached. Without block G the sequence is
            // empty and the next call returns an empty result without querying.
            var armazenamentosTerceiros = (parametros.EscriturarBlocoG ? ObterBensImobilizados(parametros.DataInicial.AddMonths(-48), parametros.DataFinal, empresa.Id.ToStringEmptyWhenDefault()) : Enumerable.Empty<Movimentacao>());
            var bensImbobilizadosPatrimonio = ObterBensImobilizadosEmpresa(armazenamentosTerceiros, usuarioIdentity);

            var registrosR = ObterRegistrosR02R03(parametros.DataInicial, parametros.DataFinal, empresa.Id);

            // Only some inputs go through ToListEmptyWhenNull; folhasLmc, tanques, ctes,
            // registrosR, the production data and the chart of accounts are passed as the
            // repositories returned them. The repository arguments are handed over as objects, so
            // the builder can run further queries while generating.
            return ArquivoSpedFiscalBuilder.Init(parametros, inventarioService, usuarioIdentity)
                                           .ComMovimentacoes(movimentacoes.ToListEmptyWhenNull())
                                           .ComProdutosServicosEmpresa(produtosServicosEmpresa.ToListEmptyWhenNull())
                                           .ComTributacoesEstaduais(tributacoesEstaduais.ToListEmptyWhenNull())
                                           .ComInutilizacoes(inutilizacoes.ToListEmptyWhenNull())
                                           .ComMovimentacoesCtrc(ctrcs.ToListEmptyWhenNull())
                                           .ComDeclaracoesExportacao(declaracoesExportacao.ToListEmptyWhenNull())
                                           .ComFolhasLmc(folhasLmc)
                                           .ComDescontinuidadesEncerrante(descontinuidadesEncerrante)
                                           .ComTanques(tanques)
                                           .ComCtes(ctes)
                                           .ComRegistrosR(registrosR)
                                           .ComPessoaRepositorioRead(_pessoaRepositoryRead)
                                           .ComContaRepositorioRead(_contaRepositoryRead)
                                           .ComRecebimentoRepositorioRead(_recebimentoRepositoryRead)
                                           .ComDesmontagens(desmontagens)
                                           .ComOrdensProducao(ordensProducao)
                                           .ComProdutosProduzidos(produtosProduzidos)
                                           .ComAgenciaRepositorioRead(_agenciaRepositoryRead)
                                           .ComMovimentacaoRepositorioRead(_movimentacaoRepositoryRead)
                                           .ComAjusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead(_ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead)
                                           .ComProdutoServicoRepositorioRead(_produtoServicoRepositoryWrite)
                                           .ComPlanosContaContabeis(ObterPlanosContaContabeis())
                                           .ComEntradasDeBensImobilizados(armazenamentosTerceiros.ToListEmptyWhenNull())
                                           .ComBensImobilizados(bensImbobilizadosPatrimonio.ToListEmptyWhenNull())
                                           .GerarArquivo()
                                           .SalvarAquivo();
        }

        /// <summary>
        /// Finds concluded purchase and electronic inbound notes of the company whose entry/exit
        /// date falls in the given range. Both document types use the same date rule, and no other
        /// situation than Concluido is accepted here, unlike the main movement query.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Movimentacao> ObterBensImobilizados(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return _movimentacaoRepositoryRead.FindSemXmlHistoricos(MovimentacaoSpecification.And(
                                                                        MovimentacaoSpecification.And(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                                                                                                      MovimentacaoSpecification.PorSituacao<Concluido>()),
                                                                        MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                                                                                                     MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)))));
        }

        /// <summary>
        /// Turns the fixed-asset entry movements into the distinct products they carry and keeps
        /// only those whose product item type has code 8. Products with no ProdutoServico or no
        /// TipoItem compare as null against 8 through the null-conditional chain, so they are
        /// dropped instead of throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<ProdutoServicoEmpresa> ObterBensImobilizadosEmpresa(IEnumerable<Movimentacao> entradasDeBensImobilizados, IUsuarioIdentity usuarioIdentity)
        {
            // Flattens every item of every movement into its product reference, with Distinct so a
            // product bought in several notes is requested once; ToList makes the result concrete
            // before the emptiness test.
            var idsProdutosServicoEmpresa = (from m in entradasDeBensImobilizados.ToListEmptyWhenNull() from i in m.Itens select i).Select(m => m.ProdutoServicoEmpresaReferencia).Distinct().ToList();

            // With block G off, or no matching entries, the list is empty and the repository is
            // never called.
            if (!idsProdutosServicoEmpresa.Any())
                return Enumerable.Empty<ProdutoServicoEmpresa>();

            return _produtoServicoEmpresaRepositoryRead.GetInSemTributacoes(idsProdutosServicoEmpresa, usuarioIdentity).Where(x => x.ProdutoServico?.TipoItem?.Codigo == 8);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<PlanoContaContabil> ObterPlanosContaContabeis()
        {
            // Only active accounts are loaded, and no company filter is applied.
            return _planoContaContabilRepositoryRead.Find(EntitySpecification<PlanoContaContabil>.Ativo());
        }

        /// <summary>
        /// Selects the movements of the period for one company. Situation must be Concluido,
        /// Rejeitado, Cancelado or Denegado. The date that decides inclusion depends on the type: a
        /// non-extemporaneous NotaFiscalCompra by its entry/exit date, a CupomFiscal by its
        /// movement date, every other type by its emission date, and an extemporaneous
        /// NotaFiscalCompra by the SPED apportionment period recorded for it. A purchase note
        /// issued before DataInicial but entered inside the range is therefore included.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Movimentacao> ObterMovimentacoes(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return _movimentacaoRepositoryRead.FindSemXmlHistoricos(MovimentacaoSpecification.And(
                                                                            EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                                                                            MovimentacaoSpecification.And(MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Concluido>(),
                                                                                                                                       MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Rejeitado>(),
                                                                                                                                                                    MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Cancelado>(),
                                                                                                                                                                                                 MovimentacaoSpecification.PorSituacao<Denegado>()))),
                                                                                                          MovimentacaoSpecification.Or(MovimentacaoSpecification.PorDiferenteExtemporanea(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal))),
                                                                                                                                       MovimentacaoSpecification.Or(MovimentacaoSpecification.Or(MovimentacaoSpecification.PorDataMovimento(MovimentacaoSpecification.PorTipo<CupomFiscal>(),
                                                                                                                                                                                                                                             dataInicial,
                                                                                                                                                                                                                                             dataFinal),
                                                                                                                                                                                 MovimentacaoSpecification.PorTipoDiferente<CupomFiscal>(MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal)))),
                                                                                                                                                    MovimentacaoSpecification.PorPeriodoApuracaoSpedFiscalNotaExtemporanea(MovimentacaoSpecification.PorNotaFiscalCompraExtemporanea(),
                                                                                                                                                                                                                           dataInicial,
                                                                                                                                                                                                                           dataFinal))))))
                    .Where(x => x is DocumentoFiscal && ((DocumentoFiscal)x).Denegado || x != null);
        }

        /// <summary>
        /// Merges the products referenced by movement items with the products attached to tank
        /// nozzles and returns one record per Id. Union yields the repository results first, and
        /// GroupBy keeps group order with FirstOrDefault taking the first member, so when both
        /// sources hold a product with the same Id, the repository instance is the one kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresa(IEnumerable<Movimentacao> movimentacoes, IEnumerable<Tanque> tanques, IUsuarioIdentity usuarioIdentity)
        {
            // Walks tank, then pump, then nozzle, and casts each nozzle's ProdutoEmpresa to
            // ProdutoServicoEmpresa so the two sources share one element type.
            IEnumerable<ProdutoServicoEmpresa> produtosServicosBicos = tanques.SelectMany(m => m.Bombas).SelectMany(m => m.Bicos).Select(i => (ProdutoServicoEmpresa)i.ProdutoEmpresa);

            // Distinct collapses repeated references, so a product sold in many movements is
            // fetched once.
            var idsProdutosServicoEmpresa = (from m in movimentacoes from i in m.Itens select i).Select(i => i.ProdutoServicoEmpresaReferencia).Distinct().ToList();

            return _produtoServicoEmpresaRepositoryRead.GetInSemTributacoes(idsProdutosServicoEmpresa, usuarioIdentity)
                .Union(produtosServicosBicos)
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<TributacaoEstadual> ObterTributacoesEstaduais()
        {
            // All records are loaded with no company or period filter.
            return _tributacaoEstadualRepositoryRead.Find(EntitySpecification<TributacaoEstadual>.All());
        }

        /// <summary>
        /// Returns the company's effective number-invalidation records whose effective history
        /// entry falls in the period. The first lambda selects the history list and the second
        /// filters its entries: situation Efetivada and DataHora within the range, both bounds
        /// inclusive. The last two lambdas require the record itself to belong to the company and
        /// to be Efetivada.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Inutilizacao> ObterInutilizacoes(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _inutilizacaoRepositoryRead.GetByListAndFields<HistoricoInutilizacao>(inutilizacao => inutilizacao.Historicos,
                                                                                         historico => historico.Situacao == SituacaoInutilizacao.Efetivada &&
                                                                                         historico.DataHora >= dataInicial &&
                                                                                         historico.DataHora <= dataFinal,
                                                                                         inutilizacao => inutilizacao.EmpresaReferencia.Equals(idEmpresa),
                                                                                         inutilizacao => inutilizacao.Situacao == SituacaoInutilizacao.Efetivada);


        }

        /// <summary>
        /// Active, non-cancelled CTRC records of the company whose DataUtilizacao lies in the
        /// range, both bounds inclusive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<MovimentacaoCtrc> ObterCtrcs(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _movimentacaoCtrcRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(idEmpresa),
                                                               x => x.Ativo,
                                                               x => !x.Cancelado,
                                                               x => x.DataUtilizacao >= dataInicial && x.DataUtilizacao <= dataFinal);
        }

        /// <summary>
        /// Active export declarations of the company, selected by DataAverbacao with both bounds
        /// inclusive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<DeclaracaoExportacao> ObterDeclaracoesExportacao(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _declaracaoExportacaoRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(idEmpresa),
                                                                   x => x.Ativo,
                                                                   x => x.DataAverbacao >= dataInicial && x.DataAverbacao <= dataFinal);
        }

        /// <summary>
        /// The specifications are nested from the inside out: company first, then period, then
        /// active, so only active sheets of this company in the range are returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Folha> ObterFolhasLmc(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _folhaRepositoryRead.Find(FolhaSpecifications.PorAtivo(FolhaSpecifications.PorPeriodo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(idEmpresa),
                                                                                                          dataInicial,
                                                                                                          dataFinal)));
        }

        /// <summary>
        /// Filters by company and period only; unlike the other auxiliary queries, no active flag
        /// is checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> ObterDescontinuidadesEncerrantes(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _descontinuidadeEncerranteRepositoryRead.Find(DescontinuidadeEncerranteSpecifications.PorPeriodo(EntityBaseEmpresaSpecification<DescontinuidadeEncerranteSubstituicaoPlaca>.PorEmpresa(idEmpresa),
                                                                                                                    dataInicial,
                                                                                                                    dataFinal));
        }

        /// <summary>
        /// Only active tanks of the company are loaded; their pumps and nozzles supply fuel
        /// products to ObterProdutosServicosEmpresa.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Tanque> ObterTanques(ObjectId idEmpresa)
        {
            return _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa));
        }

        /// <summary>
        /// Returns the company's R02 and R03 records whose movement date is in the range; the date
        /// and company rules are combined with And, and the two record types with Or, so a record
        /// of any other type is excluded even if its date matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<RegistroPafEcf> ObterRegistrosR02R03(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.And(RegistroPafEcfSpecifications.PorEmpresa(RegistroPafEcfSpecifications.PorDataMovimento(dataInicial,
                                                                                                                                                                                            dataFinal),
                                                                                                                                                           idEmpresa),
                                                                                                                      RegistroPafEcfSpecifications.Or(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(),
                                                                                                                                                      RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>())));
        }

        /// <summary>
        /// CT-e documents of the company emitted in the range whose situation is one of the codes
        /// 2, 12, 4 or 7; the Or chain is nested, but the order of the codes does not change the
        /// result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<ConhecimentoTransporteEletronico> ObterCtes(DateTime dataInicial, DateTime dataFinal,
                                                                        ObjectId idEmpresa)
        {
            return _conhecimentoTransporteEletronicoRepositoryRead.Find(ConhecimentoTransporteEletronicoSpecification.And(ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(idEmpresa),
                                                                                                                                                                                    dataInicial,
                                                                                                                                                                                    dataFinal),
                                                                                                                                        ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.PorSituacao(2),
                                                                                                                                                                                                                                                                         ConhecimentoTransporteEletronicoSpecification.PorSituacao(12)),
                                                                                                                                                                                                                           ConhecimentoTransporteEletronicoSpecification.PorSituacao(4)),
                                                                                                                                                                         ConhecimentoTransporteEletronicoSpecification.PorSituacao(7))));
        }

        /// <summary>
        /// Disassembly orders of the company where either the start or the end of the disassembly
        /// falls in the range; an order that started before DataInicial but ended inside it is
        /// included through the second branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<OrdemProducao> ObterDesmontagens(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.And(OrdemProducaoSpecification.PorDesmontado(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(idEmpresa)),
                                                                                  OrdemProducaoSpecification.Or(OrdemProducaoSpecification.PorDesmontadoDataHoraInicio(dataInicial, dataFinal),
                                                                                                                OrdemProducaoSpecification.PorDesmontadoDataHoraFim(dataInicial, dataFinal))));
        }

        /// <summary>
        /// Production orders of the company whose situation is not 1 and whose stage start or stage
        /// end falls in the range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<OrdemProducao> ObterOrdensProducao(DateTime dataInicial, DateTime dataFinal, ObjectId idEmpresa)
        {
            return _ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.And(OrdemProducaoSpecification.PorSituacaoDiferente(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(idEmpresa),
                                                                                             1),
                                                                                  OrdemProducaoSpecification.Or(OrdemProducaoSpecification.PorEtapaDataHoraInicio(dataInicial, dataFinal),
                                                                                                                OrdemProducaoSpecification.PorEtapaDataHoraFim(dataInicial, dataFinal))));
        }

        /// <summary>
        /// Looks up the products made by the given orders; each order must have a non-null
        /// ProdutoProduzido, because its Id is read without a null check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<ProdutoProduzidoEmpresa> ObterProdutosProduzidos(IEnumerable<OrdemProducao> ordensProducao)
        {
            // Select is deferred, so the ids are read from the orders only when the repository
            // enumerates this sequence.
            var idsProdutosProduzidos = ordensProducao.Select(x => x.ProdutoProduzido.Id);

            return _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(idsProdutosProduzidos);
        }
    }
}
