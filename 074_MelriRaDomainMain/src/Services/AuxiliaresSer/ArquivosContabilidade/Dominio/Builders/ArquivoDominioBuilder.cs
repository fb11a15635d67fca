/*
 * Assembles an accounting export file, held as an ArquivoDominioSistemas, from movements, charts
 * of accounts, cost centres, PAF-ECF records, account movements, fiscal operations and production
 * orders. Callers get the one shared builder through GetInstance, supply inputs through the fluent
 * Com... methods, and then call Build. Build runs one record builder per register group in a fixed
 * sequence from 0000 to 7600 and returns the file object that was created with the builder. The
 * builder and that file object live in static fields, so inputs set on one use stay in place for
 * the next until Dispose clears both. Build filters Movimentacoes by runtime type, so each
 * register group sees only the entry, exit, service-invoice, coupon or electronic-coupon movements
 * it handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class ArquivoDominioBuilder
    {
        /// <summary>
        /// Static and shared by every caller. It is assigned in the private constructor, returned
        /// by both GetArquivo and Build, and set to null by Dispose. Its name matches its type, so
        /// the constructor's Criar call goes through the type name.
        /// </summary>
        private static ArquivoDominioSistemas ArquivoDominioSistemas;
        /// <summary>
        /// Lazily created singleton. While this field is non-null, every GetInstance call returns
        /// the same object, with whatever inputs earlier callers set.
        /// </summary>
        private static ArquivoDominioBuilder _dominioBuilder;

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }
        public virtual IEnumerable<PlanoContaContabil> PlanosContaContabeis { get; protected set; }
        public virtual IEnumerable<CentroCusto> CentrosCusto { get; protected set; }

        /// <summary>
        /// Lookup delegates supplied by the caller, keyed by ObjectId, with one variant keyed by a
        /// list of ids. They are stored as given, and a null delegate is accepted.
        /// </summary>
        public virtual Func<ObjectId, Pessoa> ActionObterPessoaPorId { get; protected set; }
        public virtual Func<ObjectId, ProdutoServicoEmpresa> ActionObterProdutoServicoEmpresaPorId { get; protected set; }
        public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; protected set; }
        public virtual Func<ObjectId, decimal> ActionObterQuantidadeInicial { get; protected set; }
        public virtual Func<ObjectId, SubGrupo> ActionObterSubGrupoPorId { get; protected set; }
        public virtual Func<ObjectId, PlanoConta> ActionObterPlanoContaPorId { get; protected set; }
        public virtual Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }
        public virtual Func<IEnumerable<ObjectId>, IEnumerable<ParcelaPagamento>> ActionObterPagamentosPorId { get; protected set; }
        public virtual Func<IEnumerable<ObjectId>, IEnumerable<ParcelaRecebimento>> ActionObterRecebimentosPorId { get; protected set; }

        /// <summary>
        /// Inputs for the 7500 and 7600 production registers. Started orders go to 7500 together
        /// with working days and holidays, and finished orders go to 7600.
        /// </summary>
        public virtual IEnumerable<DiaTrabalho> DiasTrabalho { get; protected set; }
        public virtual IEnumerable<IFeriado> Feriados { get; protected set; }
        public virtual IEnumerable<OrdemProducao> OrdensProducaoIniciadas { get; protected set; }
        public virtual IEnumerable<OrdemProducao> OrdensProducaoFinalizadas { get; protected set; }

        /// <summary>
        /// The abastecimento lookup takes a string key in addition to the ObjectId.
        /// </summary>
        public virtual Func<string, ObjectId, RegistroAbastecimento> ActionObterAbastecimentoPorId { get; protected set; }
        public virtual Func<ObjectId, ParcelaRecebimento> ActionObterParcelaRecebimentoPorId { get; protected set; }
        public virtual Func<ObjectId, ParcelaPagamento> ActionObterParcelaPagamentoPorId { get; protected set; }

        public virtual IEnumerable<RegistroPafEcf> RegistrosPafEcf { get; protected set; }
        public virtual IEnumerable<MovimentoConta> MovimentosConta { get; protected set; }
        public virtual IEnumerable<OperacaoFiscal> OperacoesFiscais { get; protected set; }

        /// <summary>
        /// Private, so an instance can only come from GetInstance. Building a new instance also
        /// replaces the static file object with a fresh one from Criar.
        /// </summary>
        private ArquivoDominioBuilder()
        {
            ArquivoDominioSistemas = ArquivoDominioSistemas.Criar();
        }

        /// <summary>
        /// The first call creates the builder and its file object. Later calls return the same
        /// instance until Dispose resets the field to null.
        /// </summary>
        public static ArquivoDominioBuilder GetInstance()
        {
            return _dominioBuilder ?? (_dominioBuilder = new ArquivoDominioBuilder());
        }

        /// <summary>
        /// Returns the shared file object without building anything. Before Build it holds only
        /// what Criar produced.
        /// </summary>
        public virtual ArquivoDominioSistemas GetArquivo()
        {
            return ArquivoDominioSistemas;
        }

        /// <summary>
        /// Precondition: Parametros, Movimentacoes and RegistrosPafEcf must be set, since they are
        /// dereferenced directly and LINQ throws ArgumentNullException on a null source. Each
        /// CriarRegistro call's return value is discarded, and the method always returns the static
        /// ArquivoDominioSistemas. Movimentacoes is enumerated again for every filter below, so a
        /// lazy source is re-evaluated each time.
        /// </summary>
        public virtual ArquivoDominioSistemas Build()
        {
            Registro0000Builder.Criar()
                .ComEmitente(Parametros.ObterEmpresa())
                .CriarRegistro0000();

            Registro0100Builder.Criar()
                .ComProdutosServicosEmpresaReferencias(
                    Movimentacoes.SelectMany(movimentacao => movimentacao.Itens.Select(item => item.ProdutoServicoEmpresaReferencia)).Distinct()
                ).CriarRegistro0100();

            Registro0200Builder.Criar()
                .ComPlanosContaContabeis(this.PlanosContaContabeis)
                .CriarRegistro0200();

            Registro0240Builder.Criar()
                .ComCentrosCusto(this.CentrosCusto)
                .CriarRegistro0240();

            // ObterEmpresa is called a second time here. If the converted emitente or its
            // PontoDeVenda is null, the ?. chain passes null to ComEcfs instead of throwing.
            var emitente = Parametros.ObterEmpresa().To<Emitente>();

            Registro0300Builder.Criar()
                .ComEcfs(emitente?.PontoDeVenda?.Ecfs)
                .CriarRegistro0300();

            // Register 1000 gets only movements implementing IMovimentacaoEntrada, and register
            // 2000 gets those implementing IMovimentacaoSaida. A movement implementing neither
            // reaches neither group, and both groups share the same OperacoesFiscais.
            Registro1000Builder.Criar()
                .ComMovimentacoes(Movimentacoes.Where(x => x is IMovimentacaoEntrada))
                .ComOperacoesFiscais(OperacoesFiscais)
                .CriarRegistro1000();

            Registro2000Builder.Criar()
                .ComMovimentacoes(Movimentacoes.Where(x => x is IMovimentacaoSaida))
                .ComOperacoesFiscais(OperacoesFiscais)
                .CriarRegistro2000();

            Registro3000Builder.Criar()
                .ComNotasFiscaisServicos(Movimentacoes.OfType<NotaFiscalServico>())
                .CriarRegistro3000();

            // Each PAF-ECF record is unwrapped with Obter and cast with as, which gives null on a
            // type mismatch, and OfType then drops those nulls. For example, if three records
            // unwrap to R02, R03 and R02, the R02 list holds two entries and the R03 list holds
            // one.
            Registro4000Builder.Criar()
                .ComCuponsFiscais(Movimentacoes.OfType<CupomFiscal>())
                .ComRegistrosR02(RegistrosPafEcf.Select(r02 => r02.Obter() as IRegistroR02).OfType<IRegistroR02>())
                .ComRegistrosR03(RegistrosPafEcf.Select(r03 => r03.Obter() as IRegistroR03).OfType<IRegistroR03>())
                .CriarRegistro4000();

            // Register 5100 reuses the same entry filter as register 1000.
            Registro5100Builder.Criar()
                .ComMovimentacoes(Movimentacoes.Where(movimentacao => movimentacao is IMovimentacaoEntrada))
                .CriarRegistros5100();

            Registro5200Builder.Criar()
                .ComNotasFiscais(Movimentacoes.OfType<NotaFiscal>())
                .CriarRegistros5200();


            Registro5300Builder.Criar()
                .ComNotasFiscaisServico(Movimentacoes.OfType<NotaFiscalServico>())
                .CriarRegistros5300();

            // Register 5400 receives the R02 records but not the R03 records, unlike register
            // 4000. CupomFiscal and CupomFiscalEletronico go to separate groups, 5400 and 5500.
            Registro5400Builder.Criar()
                .ComCuponsFiscais(Movimentacoes.OfType<CupomFiscal>())
                .ComRegistrosR02(RegistrosPafEcf.Select(r02 => r02.Obter() as IRegistroR02).OfType<IRegistroR02>())
                .CriarRegistros5400();

            Registro5500Builder.Criar()
                .ComCuponsFiscaisEletronicos(Movimentacoes.OfType<CupomFiscalEletronico>())
                .CriarRegistros5500();

            Registro6000Builder.Criar()
                .ComMovimentosConta(MovimentosConta)
                .CriarRegistro6000();

            // Order matters only within the chain. Days, holidays and started orders are handed
            // over before CriarRegistros7500 runs.
            Registro7500Builder.Criar()
                .ComDiasTrabalho(DiasTrabalho)
                .ComFeriados(Feriados)
                .ComOrdensProducao(OrdensProducaoIniciadas)
                .CriarRegistros7500();

            Registro7600Builder.Criar()
                .ComOrdensProducao(OrdensProducaoFinalizadas)
                .CriarRegistros7600();

            // This is the same object GetArquivo returns, so callers holding an earlier reference
            // see it as well.
            return ArquivoDominioSistemas;
        }

        /// <summary>
        /// Each Com... setter stores its argument without copying or validating it and returns this
        /// for chaining. A value stays set on the singleton until it is replaced or Dispose is
        /// called.
        /// </summary>
        public virtual ArquivoDominioBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Stored as given. Build filters it several times, so it should be safe to enumerate
        /// repeatedly.
        /// </summary>
        public virtual ArquivoDominioBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterPessoaPorId(Func<ObjectId, Pessoa> action)
        {
            ActionObterPessoaPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterProdutoServicoEmpresaPorId(Func<ObjectId, ProdutoServicoEmpresa> action)
        {
            ActionObterProdutoServicoEmpresaPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterProdutoServicoPorId(Func<ObjectId, ProdutoServico> action)
        {
            ActionObterProdutoServicoPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterQuantidadeInicial(Func<ObjectId, decimal> action)
        {
            ActionObterQuantidadeInicial = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterSubGrupoPorId(Func<ObjectId, SubGrupo> action)
        {
            ActionObterSubGrupoPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComCentrosCusto(IEnumerable<CentroCusto> centrosCusto)
        {
            CentrosCusto = centrosCusto;
            return this;
        }

        public virtual ArquivoDominioBuilder ComPlanosContaContabeis(IEnumerable<PlanoContaContabil> planosContaContabeis)
        {
            PlanosContaContabeis = planosContaContabeis;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterMovimentacaoPorId(Func<ObjectId, Movimentacao> action)
        {
            ActionObterMovimentacaoPorId = action;
            return this;
        }

        /// <summary>
        /// Takes a batch of ids, unlike the single-id parcel lookups set further down.
        /// </summary>
        public virtual ArquivoDominioBuilder ComActionObterPagamentosPorId(Func<IEnumerable<ObjectId>, IEnumerable<ParcelaPagamento>> actionObterPagamentosPorId)
        {
            ActionObterPagamentosPorId = actionObterPagamentosPorId;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterRecebimentosPorId(Func<IEnumerable<ObjectId>, IEnumerable<ParcelaRecebimento>> actionObterRecebimentosPorId)
        {
            ActionObterRecebimentosPorId = actionObterRecebimentosPorId;
            return this;
        }

        public virtual ArquivoDominioBuilder ComOrdensProducaoIniciadas(IEnumerable<OrdemProducao> ordensProducaoIniciadas)
        {
            OrdensProducaoIniciadas = ordensProducaoIniciadas;
            return this;
        }

        public virtual ArquivoDominioBuilder ComFeriados(IEnumerable<IFeriado> feriados)
        {
            Feriados = feriados;
            return this;
        }

        public virtual ArquivoDominioBuilder ComDiasTrabalho(IEnumerable<DiaTrabalho> diasTrabalho)
        {
            DiasTrabalho = diasTrabalho;
            return this;
        }

        public virtual ArquivoDominioBuilder ComOrdensProducaoFinalizadas(IEnumerable<OrdemProducao> ordensProducaoFinalizadas)
        {
            OrdensProducaoFinalizadas = ordensProducaoFinalizadas;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterAbastecimentoPorId(Func<string, ObjectId, RegistroAbastecimento> action)
        {
            ActionObterAbastecimentoPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterParcelaRecebimentoPorId(Func<ObjectId, ParcelaRecebimento> action)
        {
            ActionObterParcelaRecebimentoPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComActionObterParcelaPagamentoPorId(Func<ObjectId, ParcelaPagamento> action)
        {
            ActionObterParcelaPagamentoPorId = action;
            return this;
        }

        public virtual ArquivoDominioBuilder ComRegistrosPafEcf(IEnumerable<RegistroPafEcf> registrosPafEcf)
        {
            RegistrosPafEcf = registrosPafEcf;
            return this;
        }

        public virtual ArquivoDominioBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            // OrderBy checks for a null source at once but sorts lazily on each enumeration, and
            // the sort is stable. For example, movements at 10:00, 09:00 and 09:00 come out as the
            // two 09:00 entries in their input order, then the 10:00 one.
            MovimentosConta = movimentosConta.OrderBy(x => x.DataHoraCompetencia);
            return this;
        }

        public virtual ArquivoDominioBuilder ComOperacoesFiscais(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            OperacoesFiscais = operacoesFiscais;
            return this;
        }

        /// <summary>
        /// Clears both statics. The next GetInstance then builds a new builder with every input
        /// null and a new file object from Criar, while references already held by callers keep
        /// pointing at the old objects.
        /// </summary>
        public virtual void Dispose()
        {
            ArquivoDominioSistemas = null;
            _dominioBuilder = null;
        }
    }
}
