/*
 * Gathers the data for an accounting export in one of two variants and hands it to a builder that
 * produces the file lines. The variant is chosen by parametros.Efph.TipoArquivo. Efph receives
 * purchase-side movements and CTRC records; Efv receives sales-side movements, PAF-ECF R02/R03
 * records, LCM sheets and encerrante discontinuities. Both variants receive the company's active
 * tanks, and an inventory when GerarInventario is set. Every query is limited to
 * parametros.EmpresaReferencia, and all but the tank and inventory queries also use the
 * DataInicial–DataFinal range. Entity lookups are passed as delegates that the builder calls on
 * demand, while the data sets are fetched before Build runs.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Report.PhSoftwares.EFV.Efph;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph
{
    /// <summary>
    /// Has no state besides the injected read dependencies, so concurrent calls to GerarArquivo
    /// share nothing here; each call creates its own builder.
    /// </summary>
    [DoNotVirtualize]
    public class ArquivoEfphService : IArquivoEfphService
    {
        #region Atributos

        /// <summary>
        /// Assigned once in the constructor and never reassigned; each one is used by exactly one
        /// Obter method or lookup delegate below.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IInventarioService _inventarioService;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<Folha> _folhaRepositoryRead;
        private readonly IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> _descontinuidadeEncerranteRepositoryRead;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// Stores all eleven dependencies without null checks, so a missing one only fails when
        /// GerarArquivo reaches the call that uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoEfphService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead
            , IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead
            , IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead
            , IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead
            , IInventarioService inventarioService
            , ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead
            , IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead
            , IPessoaRepositoryRead pessoaRepositoryRead
            , IRepositoryRead<Folha> folhaRepositoryRead
            , IRepositoryRead<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadeEncerranteRepositoryRead
            , ITanqueRepositoryRead tanqueRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _inventarioService = inventarioService;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _folhaRepositoryRead = folhaRepositoryRead;
            _descontinuidadeEncerranteRepositoryRead = descontinuidadeEncerranteRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
        }
        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Returns the generated lines, or logs and rethrows whatever the queries, the builder or
        /// Salvar throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros)
        {
            // The builder is created outside the try so the finally block can always dispose it,
            // on success and on failure alike.
            var builder = ArquivoEfphBuilder.GetInstance();

            try
            {
                // C# evaluates the arguments in call order, so the movement, CTRC, PAF-ECF,
                // inventory, LCM, tank and discontinuity queries run in that order as the chain is
                // built. Queries that do not apply to the chosen variant return empty sequences
                // instead of null. Only the lambdas and method groups run later, when the builder
                // looks up a movement, product, tax rule or person.
                var arquivoEfv = builder
                .ComParametros(parametros)
                .ComMovimentacoes(ObterMovimentacoes(parametros))
                .ComMovimentacoesCtrc(ObterMovimentacoesCtrc(parametros))
                .ComRegistrosPafEcf(ObterRegistrosPafEcf(parametros))
                .ComActionObterMovimentacaoPorId(id => _movimentacaoRepositoryRead.GetById(id))
                .ComActionObterProdutoServicoPorId(id => _produtoServicoRepositoryRead.GetById(id))
                .ComInventario(ObterInventario(parametros))
                .ComActionObterTributacaoFederalPorId(ObterTributacaoFederalPorId)
                .ComActionObterTributacaoEstadualPorId(ObterTributacaoEstadualPorId)
                .ComActionObterPessoasPorListaId(ObterPessoasPorListaId)
                .ComActionObterPessoaPorId(ObterPessoaPorId)
                .ComFolhasLcm(ObterFolhasLcm(parametros))
                .ComTanques(ObterTanques(parametros))
                .ComDescontinuidadesSubstituicaoPlaca(ObterDescontinuidadesSubstituicaoPlaca(parametros))
                .Build()
                .Salvar();

               
                // ConteudoArquivo is read from the object returned by Salvar, so the lines come
                // from the saved file, not from the builder.
                return arquivoEfv.ConteudoArquivo;
            }
            catch (Exception ex)
            {
                // Logs with the original exception, and the bare throw keeps its stack trace for
                // the caller.
                LoggerFactory.CreateLog().LogError(@"Erro ao gerar arquivo EFPH.", ex);
                throw;
            }
            finally
            {
                builder.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Movimentacao> ObterMovimentacoes(ParametrosArquivoContabilidade parametros)
        {
            #region Efph

            // Efph selects incoming documents in three parts. The movement must belong to the
            // company and be Concluido, Cancelado or Denegado. NotaFiscalCompra is dated by its
            // entry/exit date-time and every other type by its emission date. Only
            // NotaFiscalCompra and NotaFiscalEletronicaEntrada are kept. For example, a purchase
            // note issued before DataInicial but entered inside the range is included, while an
            // electronic entry note with the same dates is excluded.
            if (parametros.Efph.TipoArquivo == TipoArquivoEfph.Efph)
            {
                return _movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                    .And(
                        MovimentacaoSpecification
                            .And(
                                MovimentacaoSpecification
                                    .And(
                                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(parametros.EmpresaReferencia),
                                        MovimentacaoSpecification.Or(
                                            MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Concluido>(),
                                            MovimentacaoSpecification.Or(
                                                MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Cancelado>(),
                                                MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Denegado>()
                                                )
                                             )
                                     ),
                                MovimentacaoSpecification
                                    .Or(
                                        MovimentacaoSpecification
                                            .PorTipo<NotaFiscalCompra>(MovimentacaoSpecification
                                                .PorDataHoraEntradaSaida(parametros.DataInicial, parametros.DataFinal)),
                                        MovimentacaoSpecification
                                            .PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification
                                                .PorDataEmissao(parametros.DataInicial, parametros.DataFinal))
                                        )
                                ),
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(),
                            MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>()
                            )
                        ));
            }
            #endregion Efph

            #region Efv

            // Efv uses the same company and situation filter, but it dates every movement by its
            // emission date. It keeps the seven sales-side types: CupomFiscal,
            // CupomFiscalEletronico, NotaFiscalConsumidorEletronica, NotaFiscalEletronicaSaida,
            // NotaFiscalManual, NotaFiscalServico and RegistroVenda.
            if (parametros.Efph.TipoArquivo == TipoArquivoEfph.Efv)
            {
                return _movimentacaoRepositoryRead.Find(
                     MovimentacaoSpecification.And(
                        MovimentacaoSpecification.And(
                        MovimentacaoSpecification.And(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(parametros.EmpresaReferencia),
                            MovimentacaoSpecification.Or(
                                MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Concluido>(),
                                MovimentacaoSpecification.Or(
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Cancelado>(),
                                    MovimentacaoSpecification.PorSituacao<SituacoesMovimentacao.Denegado>()
                                    )
                                 )
                         ), MovimentacaoSpecification.PorDataEmissao(parametros.DataInicial, parametros.DataFinal)
                          ),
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
                       ))
               );
            }

            #endregion



            // Any other TipoArquivo value gives the builder an empty movement list instead of
            // failing.
            return Enumerable.Empty<Movimentacao>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<MovimentacaoCtrc> ObterMovimentacoesCtrc(ParametrosArquivoContabilidade parametros)
        {
            #region Efph

            // CTRC records belong only to the Efph variant.
            if (parametros.Efph.TipoArquivo != TipoArquivoEfph.Efph)
            {
                return Enumerable.Empty<MovimentacaoCtrc>();
            }

            // Three conditions are passed: the same company, the Ativo flag, and a DataUtilizacao
            // within the range with Situacao Autorizado or Cancelado. The bounds are compared as
            // given, without the day normalization applied in ObterFolhasLcm, so a DataFinal at
            // midnight excludes records later that day.
            return _movimentacaoCtrcRepositoryRead.GetByFields(
                    x => x.EmpresaReferencia.Equals(parametros.EmpresaReferencia),
                    x => x.Ativo,
                    x => x.DataUtilizacao >= parametros.DataInicial && x.DataUtilizacao <= parametros.DataFinal && (x.Situacao == StatusCtrc.Autorizado || x.Situacao == StatusCtrc.Cancelado));

            #endregion Efph
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<RegistroPafEcf> ObterRegistrosPafEcf(ParametrosArquivoContabilidade parametros)
        {
            #region Efv

            // PAF-ECF records belong only to the Efv variant.
            if (parametros.Efph.TipoArquivo != TipoArquivoEfph.Efv)
            {
                return Enumerable.Empty<RegistroPafEcf>();
            }

            // The date-of-movement specification is wrapped by the company filter, then combined
            // with the record type, so only R02 and R03 records in the range come back.
            return _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(
                    RegistroPafEcfSpecifications.And(
                        RegistroPafEcfSpecifications.PorEmpresa(
                            RegistroPafEcfSpecifications.PorDataMovimento(parametros.DataInicial, parametros.DataFinal), parametros.EmpresaReferencia),
                        RegistroPafEcfSpecifications.Or(
                            RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(),
                            RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>())
                    ));

            #endregion Efv
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Inventario ObterInventario(ParametrosArquivoContabilidade parametros)
        {
            // When no inventory is requested the builder receives null, not an empty object.
            if(!parametros.Efph.GerarInventario)
               return default(Inventario);

            #region Comum Efph e Efv
            // The inventory is always taken at the end of the period (DataFinal) and valued
            // according to ValorEscriturarInventario; DataInicial is not used.
            var parametrosInventario = ParametrosArquivoInventario.Criar()
                .ComData(parametros.DataFinal)
                .ComValorEscriturar(parametros.Efph.ValorEscriturarInventario);

            // The hard cast throws InvalidCastException if the service returns anything other than
            // an Inventario.
            var inventario = (Inventario)_inventarioService.GerarArquivoInventario(parametrosInventario, parametros.EmpresaReferencia);

            return inventario;

            #endregion Efph
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TributacaoFederal ObterTributacaoFederalPorId(ObjectId tributacaoFederal)
        {
            // Passed to the builder as a lookup delegate, and queried by Id once for each call the
            // builder makes.
            return _tributacaoFederalRepositoryRead.GetOneBy(tributacao => tributacao.Id, tributacaoFederal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TributacaoEstadual ObterTributacaoEstadualPorId(ObjectId tributacaoEstadual)
        {
            // Same per-call lookup by Id as the federal one, against the state tax repository.
            return _tributacaoEstadualRepositoryRead.GetOneBy(tributacao => tributacao.Id, tributacaoEstadual);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Pessoa> ObterPessoasPorListaId(IEnumerable<string> ids)
        {
            // Each string id is converted with TryParseReferencia before the single GetIn query.
            // The conversion is deferred until the repository enumerates the sequence.
            return _pessoaRepositoryRead.GetIn(pessoa => pessoa.Id, ids.Select(id => id.TryParseReferencia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Pessoa ObterPessoaPorId(string idPessoa)
        {
            // The string id goes through the same TryParseReferencia conversion used for the list
            // lookup, so both person delegates accept ids in the same form.
            return _pessoaRepositoryRead.GetById(idPessoa.TryParseReferencia());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Folha> ObterFolhasLcm(ParametrosArquivoContabilidade parametros)
        {
            // LCM sheets belong only to the Efv variant.
            if (parametros.Efph.TipoArquivo != TipoArquivoEfph.Efv)
            {
                return Enumerable.Empty<Folha>();
            }

            // The filters are nested: company, then period, then active flag. DataInicial is
            // truncated with .Date, so 14:30 on the first day becomes 00:00 of that day, and
            // DataFinal is passed through ToFinalDia.
            return _folhaRepositoryRead.Find(FolhaSpecifications.PorAtivo(FolhaSpecifications
                                                .PorPeriodo(EntityBaseEmpresaSpecification<Folha>.PorEmpresa(parametros.EmpresaReferencia), parametros.DataInicial.Date, parametros.DataFinal.ToFinalDia())));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> ObterDescontinuidadesSubstituicaoPlaca(ParametrosArquivoContabilidade parametros)
        {
            // Encerrante discontinuity records belong only to the Efv variant.
            if (parametros.Efph.TipoArquivo != TipoArquivoEfph.Efv)
            {
                return Enumerable.Empty<DescontinuidadeEncerranteSubstituicaoPlaca>();
            }

            // The period uses the same DataInicial.Date and ToFinalDia bounds as the LCM query,
            // within the company filter.
            return _descontinuidadeEncerranteRepositoryRead.Find(DescontinuidadeEncerranteSpecifications
                .PorPeriodo(
                    EntityBaseEmpresaSpecification<DescontinuidadeEncerranteSubstituicaoPlaca>.PorEmpresa(parametros.EmpresaReferencia),
                    parametros.DataInicial.Date,
                    parametros.DataFinal.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Tanque> ObterTanques(IEntityEmpresa empresas)
        {
            // It is called with the whole parametros object, which satisfies IEntityEmpresa, and
            // only its EmpresaReferencia is read. It returns the company's active tanks for both
            // variants, with no date filter.
            return _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(empresas.EmpresaReferencia));
        }

        #endregion Métodos
    }
}
