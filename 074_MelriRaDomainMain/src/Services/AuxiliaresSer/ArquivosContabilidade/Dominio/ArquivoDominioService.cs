/*
 * Collects one company's accounting data for a date range from read repositories and feeds it to
 * ArquivoDominioBuilder, which builds and saves an export file and returns its content as lines of
 * text. Record sets that cover the whole range are queried before Build runs. Single-record
 * lookups are handed over as method delegates, so the builder fetches a person, product,
 * installment or fueling record only when it needs one. Every repository is a readonly field set
 * once by the constructor, and the class keeps no other state between calls. A failure while
 * generating is logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio
{
    [DoNotVirtualize]
    public class ArquivoDominioService : IArquivoDominioService
    {
        /// <summary>
        /// Read-only data sources, one per entity the export draws on; they are only queried here,
        /// never written.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead __movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Pessoa> __pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead __produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> __produtoServicoRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead __estoqueQuantidadeRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> __subGrupoRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> __centroCustoRepositoryRead;
        private readonly IRepositoryRead<PlanoContaContabil> __planoContaContabilRepositoryRead;
        private readonly IRepositoryRead<Feriado> __feriadoRepositoryRead;
        private readonly IRepositoryRead<JornadaTrabalho> __jornadaTrabalhoRepositoryRead;
        private readonly IOrdemProducaoRepositoryRead __ordemProducaoRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> __abastecimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> __parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> __parcelaPagamentoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead __registroPafEcfRepositoryRead;
        private readonly IMovimentoContaRepositoryRead __movimentoContaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> __planoContaRepositoryRead;
        private readonly IRepositoryRead<Conta> __contaRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> __operacaoFiscalRepositoryRead;

        /// <summary>
        /// Stores each injected repository as given; none is checked, so a missing one fails only
        /// when the query or lookup that uses it runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoDominioService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
            IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryRead<Feriado> feriadoRepositoryRead,
            IRepositoryRead<JornadaTrabalho> jornadaTrabalhoRepositoryRead,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead,
            IRepositoryRead<PlanoContaContabil> planoContaContabilRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryRead<Conta> contaRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            __movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            __pessoaRepositoryRead = pessoaRepositoryRead;
            __produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            __produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            __estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            __subGrupoRepositoryRead = subGrupoRepositoryRead;
            __centroCustoRepositoryRead = centroCustoRepositoryRead;
            __planoContaContabilRepositoryRead = planoContaContabilRepositoryRead;
            __feriadoRepositoryRead = feriadoRepositoryRead;
            __jornadaTrabalhoRepositoryRead = jornadaTrabalhoRepositoryRead;
            __ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
            __abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            __parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            __parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            __registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            __movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            __planoContaRepositoryRead = planoContaRepositoryRead;
            __contaRepositoryRead = contaRepositoryRead;
            __operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        /// <summary>
        /// Entry point: builds the export for the company and the DataInicial to DataFinal range in
        /// parametros and returns the file content that Salvar produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros)
        {
            // The builder comes from GetInstance inside a using block, so it is disposed whether
            // the method returns or throws.
            using (var arquivoBuilder = ArquivoDominioBuilder.GetInstance())
            {
                try
                {
                    // Arguments are evaluated left to right as each step of the chain runs, so the
                    // bulk queries run here in chain order, before Build. Method-group arguments
                    // such as ObterPessoaPorId run nothing yet; the builder calls them later, one
                    // id at a time.
                    var arquivoDominioSistemas = arquivoBuilder.ComParametros(parametros)
                        .ComMovimentacoes(ObterMovimentacoes(parametros))
                        .ComPlanosContaContabeis(ObterPlanosContaContabeis())
                        .ComCentrosCusto(ObterCentrosCusto())
                        .ComActionObterPessoaPorId(ObterPessoaPorId)
                        .ComActionObterProdutoServicoEmpresaPorId(ObterProdutoServicoEmpresaPorId)
                        .ComActionObterProdutoServicoPorId(ObterProdutoServicoPorId)
                        .ComActionObterQuantidadeInicial(ObterQuantidadeInicial)
                        .ComActionObterSubGrupoPorId(ObterSubGrupoPorId)
                        .ComActionObterMovimentacaoPorId(ObterMovimentacaoPorId)
                        .ComActionObterPagamentosPorId(ObterPagamentosPorId)
                        .ComActionObterRecebimentosPorId(ObterRecebimentosPorId)
                        .ComDiasTrabalho(ObterDiasTrabalho(parametros))
                        .ComFeriados(ObterFeriados(parametros))
                        .ComOrdensProducaoIniciadas(ObterOrdensProducaoIniciadas(parametros))
                        .ComOrdensProducaoFinalizadas(ObterOrdensProducaoFinalizadas(parametros))
                        .ComActionObterAbastecimentoPorId(ObterAbastecimentoPorId)
                        .ComActionObterParcelaRecebimentoPorId(ObterParcelaRecebimentoPorId)
                        .ComActionObterParcelaPagamentoPorId(ObterParcelaPagamentoPorId)
                        .ComRegistrosPafEcf(ObterRegistrosPafEcf(parametros))
                        .ComMovimentosConta(ObterMovimentosConta(parametros))
                        .ComOperacoesFiscais(ObterOperacoesFiscais())
                        .Build()
                        .Salvar();

                    return arquivoDominioSistemas.ConteudoArquivo;
                }
                catch (Exception ex)
                {
                    // The bare throw rethrows the same exception with its stack trace, so callers
                    // still see the failure after it is logged.
                    LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Domínio Sistemas.", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Selects the company's documents that are concluded, cancelled or denied. It uses a date
        /// rule that depends on the type: a NotaFiscalCompra qualifies by its entry/exit date, and
        /// any other type qualifies by its emission date. For example, a purchase invoice issued
        /// before DataInicial but entered within the range is included, while a sale issued before
        /// DataInicial is not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Movimentacao> ObterMovimentacoes(ParametrosArquivoContabilidade p)
        {
            return __movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.And(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(p.EmpresaReferencia),
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.PorSituacao<Concluido>(),
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.PorSituacao<Cancelado>(),
                                MovimentacaoSpecification.PorSituacao<Denegado>()
                            )
                        )
                    ),
                    MovimentacaoSpecification.Or(
                        MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(p.DataInicial, p.DataFinal)),
                        MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification.PorDataEmissao(p.DataInicial, p.DataFinal))
                    )
                )
            );
        }

        /// <summary>
        /// Looked up by id on demand through the delegate passed to the builder.
        /// </summary>
        public Pessoa ObterPessoaPorId(ObjectId id)
        {
            return __pessoaRepositoryRead.GetById(id);
        }

        /// <summary>
        /// Resolved with FindOne and an id specification rather than GetById, unlike the other
        /// single-id lookups.
        /// </summary>
        public ProdutoServicoEmpresa ObterProdutoServicoEmpresaPorId(ObjectId id)
        {
            return __produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(id));
        }

        public ProdutoServico ObterProdutoServicoPorId(ObjectId id)
        {
            return __produtoServicoRepositoryRead.GetById(id);
        }

        /// <summary>
        /// Returns the starting quantity of the stock given by estoqueReferencia, as the stock
        /// quantity repository computes it, for the builder to use as a base.
        /// </summary>
        public decimal ObterQuantidadeInicial(ObjectId estoqueReferencia)
        {
            return __estoqueQuantidadeRepositoryRead.ObterEstoqueInicial(estoqueReferencia);
        }

        public SubGrupo ObterSubGrupoPorId(ObjectId id)
        {
            return __subGrupoRepositoryRead.GetById(id);
        }

        /// <summary>
        /// Only active cost centers are included, and they are not limited to a company.
        /// </summary>
        public IEnumerable<CentroCusto> ObterCentrosCusto()
        {
            return __centroCustoRepositoryRead.Find(EntitySpecification<CentroCusto>.Ativo());
        }

        /// <summary>
        /// Every accounting chart entry is loaded, with no company or active filter, so the builder
        /// can map any account it meets.
        /// </summary>
        public IEnumerable<PlanoContaContabil> ObterPlanosContaContabeis()
        {
            return __planoContaContabilRepositoryRead.Find(EntitySpecification<PlanoContaContabil>.All());
        }

        /// <summary>
        /// Lets the builder reach a document by id, including one outside the list that
        /// ObterMovimentacoes selected.
        /// </summary>
        public Movimentacao ObterMovimentacaoPorId(ObjectId id)
        {
            return __movimentacaoRepositoryRead.GetById(id);
        }

        /// <summary>
        /// The fueling record is matched by its string identifier within the given company, so
        /// equal identifiers from other companies are not returned.
        /// </summary>
        public RegistroAbastecimento ObterAbastecimentoPorId(string id, ObjectId idEmpresa)
        {
            return __abastecimentoRepositoryRead.FindOne(
                AbastecimentoSpecifications.PorIdAbastecimento(
                    EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(idEmpresa),
                    id));
        }

        /// <summary>
        /// Fetches a single installment by its Id.
        /// </summary>
        public ParcelaRecebimento ObterParcelaRecebimentoPorId(ObjectId id)
        {
            return __parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, id);
        }

        public ParcelaPagamento ObterParcelaPagamentoPorId(ObjectId id)
        {
            return __parcelaPagamentoRepositoryRead.GetOneBy(x => x.Id, id);
        }

        /// <summary>
        /// Batch form: fetches all payment installments whose Id is in the given list with one
        /// GetIn call instead of one lookup per id.
        /// </summary>
        public IEnumerable<ParcelaPagamento> ObterPagamentosPorId(IEnumerable<ObjectId> idsParcelasPagamento)
        {
            return __parcelaPagamentoRepositoryRead.GetIn(x => x.Id, idsParcelasPagamento);
        }

        /// <summary>
        /// Batch counterpart for receipt installments, matched on Id in one call.
        /// </summary>
        public IEnumerable<ParcelaRecebimento> ObterRecebimentosPorId(IEnumerable<ObjectId> idsParcelasRecebimento)
        {
            return __parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, idsParcelasRecebimento);
        }

        /// <summary>
        /// Reads the company's work schedule with FindOne. When no schedule exists, or its
        /// DiasTrabalho is null, an empty sequence is returned, so the builder never receives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<DiaTrabalho> ObterDiasTrabalho(ParametrosArquivoContabilidade p)
        {
            return __jornadaTrabalhoRepositoryRead.FindOne(
                EntityBaseEmpresaSpecification<JornadaTrabalho>.PorEmpresa(p.EmpresaReferencia))?.DiasTrabalho
                ?? Enumerable.Empty<DiaTrabalho>();
        }

        /// <summary>
        /// Active holidays of the company with no date filter; picking out the dates in the range
        /// is left to the builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<IFeriado> ObterFeriados(ParametrosArquivoContabilidade p)
        {
            return __feriadoRepositoryRead.Find(EntityEmpresaSpecification<Feriado>.AtivoPorEmpresa(p.EmpresaReferencia));
        }

        /// <summary>
        /// Production orders of the company that are past Planejada and have a stage whose start
        /// falls in the range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<OrdemProducao> ObterOrdensProducaoIniciadas(ParametrosArquivoContabilidade p)
        {
            return __ordemProducaoRepositoryRead.Find(
                OrdemProducaoSpecification.And(
                    OrdemProducaoSpecification.PorSituacaoDiferente(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(p.EmpresaReferencia), SituacaoOrdemProducao.Planejada),
                    OrdemProducaoSpecification.PorEtapaDataHoraInicio(p.DataInicial, p.DataFinal)
                ));
        }

        /// <summary>
        /// Same filter as the started orders, but on a stage end in the range. An order that starts
        /// and ends within the range appears in both lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<OrdemProducao> ObterOrdensProducaoFinalizadas(ParametrosArquivoContabilidade p)
        {
            return __ordemProducaoRepositoryRead.Find(OrdemProducaoSpecification.And(
                OrdemProducaoSpecification.PorSituacaoDiferente(EntityBaseEmpresaSpecification<OrdemProducao>.PorEmpresa(p.EmpresaReferencia), SituacaoOrdemProducao.Planejada),
                OrdemProducaoSpecification.PorEtapaDataHoraFim(p.DataInicial, p.DataFinal)
            ));
        }

        /// <summary>
        /// Only R02 and R03 PAF-ECF records are read: the company and movement-date filter is
        /// combined with either of those two record types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<RegistroPafEcf> ObterRegistrosPafEcf(ParametrosArquivoContabilidade p)
        {
            return __registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(
                RegistroPafEcfSpecifications.And(
                    RegistroPafEcfSpecifications.PorEmpresa(
                        RegistroPafEcfSpecifications.PorDataMovimento(p.DataInicial, p.DataFinal),
                        p.EmpresaReferencia
                    ),
                    RegistroPafEcfSpecifications.Or(
                        RegistroPafEcfSpecifications.PorTipoRegistro<Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistroR02>(),
                        RegistroPafEcfSpecifications.PorTipoRegistro<Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistroR03>()
                    )
                )
            );
        }

        /// <summary>
        /// Loads the company's active account movements in the range, then attaches their related
        /// chart of accounts, cost center, account and person.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<MovimentoConta> ObterMovimentosConta(ParametrosArquivoContabilidade p)
        {
            // The query result is read again below, once for each key collected and once more for
            // the final projection.
            var movContas = __movimentoContaRepositoryRead.Find(
                MovimentoContaSpecificationEx.PorData(
                    EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(p.EmpresaReferencia),
                    p.DataInicial,
                    p.DataFinal));

            // Keys are gathered from every movement so that each related type is fetched in one
            // batch. Plans and cost centers are matched by unique code, while accounts and persons
            // are matched by Id.
            var planosConta = __planoContaRepositoryRead.GetByListCodigoUnico(
                movContas.Select(x => x.PlanoContaCodigo).ToListEmptyWhenNull());

            var centrosCusto = __centroCustoRepositoryRead.GetByListCodigoUnico(
                movContas.Select(x => x.CentroCustoCodigo).ToListEmptyWhenNull());

            var contas = __contaRepositoryRead.GetIn(x => x.Id, movContas.Select(x => x.ContaReferencia).ToListEmptyWhenNull());
            // Only movements that implement IMovimentoContaPessoaEspecie have a PessoaReferencia,
            // so only those contribute person ids.
            var pessoas = __pessoaRepositoryRead.GetIn(x => x.Id, movContas.OfType<IMovimentoContaPessoaEspecie>().Select(x => x.PessoaReferencia).ToListEmptyWhenNull());

            return movContas.Select(movimentoConta =>
            {
                movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(x => x.PreencherPessoa(pessoas));
                // The lambda returns whatever the Preencher chain returns, so that value, not
                // necessarily the original reference, is what ends up in the list.
                return movimentoConta.PreencherPlanoConta(planosConta)
                    .PreencherCentroCusto(centrosCusto)
                    .PreencherConta(contas);
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Every fiscal operation is loaded, with no company filter, for the builder to match
        /// against the documents.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<OperacaoFiscal> ObterOperacoesFiscais()
        {
            return __operacaoFiscalRepositoryRead.Find(EntityBaseSpecification<OperacaoFiscal>.All());
        }
    }
}
