/*
 * Static adapter methods on PedidoMobile that let callers work only with values typed as object.
 * Each method casts its arguments to a concrete domain type and then reads one property, forwards
 * one value to a factory or builder method, or calls a helper. The result comes back as object or
 * as a primitive. The helpers fall into groups: order repositories, products and services,
 * animals, order-service status, movements, payment forms, installments, financial settings,
 * interest, fines and payment/receipt creation. None of them keeps state of its own; everything
 * they touch lives in the objects passed in or in the order instance.
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Atendimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        #region Pedido

        /// <summary>
        /// Both arguments are cast to string, so any other type throws InvalidCastException while
        /// null passes the cast. String != compares contents ordinally: two separate instances
        /// holding the same text are not different, and null versus any non-null text is.
        /// </summary>
        internal static bool SaoDiferentes(object valor, object outroValor)
        {
            return (string)valor != (string)outroValor;
        }

        /// <summary>
        /// Each of these three getters casts its argument to PedidoMobile and returns one
        /// repository property from that instance. This lets static code reach the order's
        /// repositories through an object-typed reference; an argument of another type throws
        /// InvalidCastException.
        /// </summary>
        internal static object ObterObjetoRepositoryRead(object pedido)
        {
            return ((PedidoMobile)pedido).ObjetoRepositoryRead;
        }

        internal static object ObterContaRepositoryRead(object pedido)
        {
            return ((PedidoMobile)pedido).ContaRepositoryRead;
        }

        internal static object ObterConfiguracaoRepositoryRead(object pedido)
        {
            return ((PedidoMobile)pedido).ConfiguracaoRepositoryRead;
        }

        /// <summary>
        /// Hands the ObjectId to HelperObjectId and returns its result as object, matching the
        /// object-typed signatures used throughout.
        /// </summary>
        internal static object ConverterObjectIdParaTexto(ObjectId id)
        {
            return HelperObjectId.ToStringEmptyWhenDefault(id);
        }

        /// <summary>
        /// Delegates the null test to HelperObject so callers need no type knowledge of the value.
        /// </summary>
        internal static bool IsNotNull(object valor)
        {
            return HelperObject.IsNotNull(valor);
        }

        /// <summary>
        /// Conversion rules for unusual inputs belong to HelperObject.ToInt, not to this method.
        /// </summary>
        internal static int ConverterParaInteiro(object valor)
        {
            return HelperObject.ToInt(valor);
        }

        /// <summary>
        /// Widening int to decimal is implicit and exact for every int value, for example 7 becomes
        /// 7m with no rounding.
        /// </summary>
        internal static decimal ConverterParaDecimal(int valor)
        {
            return valor;
        }

        /// <summary>
        /// Plain decimal division, for example 100 and 4 give 25. Decimal has no infinity, so a
        /// zero divisor throws DivideByZeroException instead of returning a special value.
        /// </summary>
        internal static decimal Dividir(decimal dividendo, decimal divisor)
        {
            return dividendo / divisor;
        }

        /// <summary>
        /// DateTime.Today is the local date with its time set to midnight, so two calls on either
        /// side of midnight return different days.
        /// </summary>
        internal static DateTime ObterDataAtual()
        {
            return DateTime.Today;
        }

        /// <summary>
        /// The business-day adjustment is entirely HelperDateTime's; this method only forwards the
        /// date.
        /// </summary>
        internal static DateTime ObterDataEmDiaUtil(DateTime data)
        {
            return HelperDateTime.ObterDataEmDiaUtil(data);
        }

        #endregion

        #region Produtos e Servicos

        /// <summary>
        /// In this region, getters cast to ObjetoMovimentacaoMobile and read one property. Setters
        /// cast to ObjetoMovimentacaoFactory, convert the value to the parameter type the factory
        /// expects, and return whatever that factory method returns.
        /// </summary>
        internal static object ObterObjetoReferencia(object objetoMovimentacaoMobile)
        {
            return ((ObjetoMovimentacaoMobile)objetoMovimentacaoMobile).ObjetoReferencia;
        }

        /// <summary>
        /// DataGarantia comes back as a DateTime rather than boxed in object, unlike the
        /// reference-typed getters above.
        /// </summary>
        internal static DateTime ObterDataGarantia(object objetoMovimentacaoMobile)
        {
            return ((ObjetoMovimentacaoMobile)objetoMovimentacaoMobile).DataGarantia;
        }

        internal static object SetarDataFinalGarantia(object objetoMovimentacaoFactory, DateTime dataFinalGarantia)
        {
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).SetarDataFinalGarantia(dataFinalGarantia);
        }

        internal static object ObterDefeito(object objetoMovimentacaoMobile)
        {
            return ((ObjetoMovimentacaoMobile)objetoMovimentacaoMobile).Defeito;
        }

        internal static object SetarDefeito(object objetoMovimentacaoFactory, object defeito)
        {
            // The defeito argument must be a string or null; any other type fails the cast before
            // the factory is reached.
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).SetarDefeito((string)defeito);
        }

        internal static object ObterDiagnostico(object objetoMovimentacaoMobile)
        {
            return ((ObjetoMovimentacaoMobile)objetoMovimentacaoMobile).Diagnostico;
        }

        internal static object SetarDiagnostico(object objetoMovimentacaoFactory, object diagnostico)
        {
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).SetarDiagnostico((string)diagnostico);
        }

        internal static object SetarObjeto(object objetoMovimentacaoFactory, object objeto)
        {
            // The object must be an Objeto from the Cadastros aggregate or the cast throws.
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).SetarObjeto((Objeto)objeto);
        }

        internal static bool ObterComGarantia(object objetoMovimentacaoMobile)
        {
            return ((ObjetoMovimentacaoMobile)objetoMovimentacaoMobile).ComGarantia;
        }

        /// <summary>
        /// possuiGarantia is already a bool, so no cast is applied to the value, only to the
        /// factory.
        /// </summary>
        internal static object SetarPossuiGarantia(object objetoMovimentacaoFactory, bool possuiGarantia)
        {
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).SetarPossuiGarantia(possuiGarantia);
        }

        internal static object CriarObjetoMovimentacao(object objetoMovimentacaoFactory)
        {
            // The product of the factory's Criar is returned as object, so the caller sees no
            // concrete type.
            return ((ObjetoMovimentacaoFactory)objetoMovimentacaoFactory).Criar();
        }

        #endregion

        #region Animais

        /// <summary>
        /// Same read/set pattern as the products region, using AnimalMovimentacaoMobile for reads
        /// and AnimalMovimentacaoFactory for writes. Every value passed to a setter here is cast to
        /// string.
        /// </summary>
        internal static object ObterAnimalNome(object animalMovimentacaoMobile)
        {
            return ((AnimalMovimentacaoMobile)animalMovimentacaoMobile).AnimalNome;
        }

        internal static object SetarAnimalNome(object animalMovimentacaoFactory, object animalNome)
        {
            return ((AnimalMovimentacaoFactory)animalMovimentacaoFactory).SetarAnimalNome((string)animalNome);
        }

        internal static object ObterAnimalReferencia(object animalMovimentacaoMobile)
        {
            return ((AnimalMovimentacaoMobile)animalMovimentacaoMobile).AnimalReferencia;
        }

        internal static object SetarAnimalReferencia(object animalMovimentacaoFactory, object animalReferencia)
        {
            return ((AnimalMovimentacaoFactory)animalMovimentacaoFactory).SetarAnimalReferencia((string)animalReferencia);
        }

        internal static object ObterAtendimentoAnimal(object animalMovimentacaoMobile)
        {
            return ((AnimalMovimentacaoMobile)animalMovimentacaoMobile).Atendimento;
        }

        internal static object SetarAtendimentoAnimal(object animalMovimentacaoFactory, object atendimento)
        {
            // Here the attendance goes to the factory as a string, whereas SetarAtendimento in the
            // Movimentacao region expects the Crosscutting Atendimento model.
            return ((AnimalMovimentacaoFactory)animalMovimentacaoFactory).SetarAtendimento((string)atendimento);
        }

        internal static object CriarAnimalMovimentacao(object animalMovimentacaoFactory)
        {
            return ((AnimalMovimentacaoFactory)animalMovimentacaoFactory).Criar();
        }

        #endregion

        #region StatusDeDocumentoAuxiliarOrdemServico

        /// <summary>
        /// Starts a status through StatusDocumentoAuxiliarOrdemServico's static Criar. The Com
        /// helpers below each cast their first argument back to that type and forward one value,
        /// and MontarStatusDocumentoAuxiliarOrdemServico calls Build to finish it.
        /// </summary>
        internal static object CriarStatusDocumentoAuxiliarOrdemServico()
        {
            return StatusDocumentoAuxiliarOrdemServico.Criar();
        }

        internal static object ComObservacao(object statusDocumentoAuxiliarOrdemServico, object observacao)
        {
            return ((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico).ComObservacao((string)observacao);
        }

        internal static object ComStatus(object statusDocumentoAuxiliarOrdemServico, object status)
        {
            // The status argument is cast to TipoStatusDocumentoAuxiliarOrdemServico, so the boxed
            // value must be convertible to that type or the cast throws.
            return ((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico).ComStatus((TipoStatusDocumentoAuxiliarOrdemServico)status);
        }

        internal static object ComDataHora(object statusDocumentoAuxiliarOrdemServico, DateTime datahora)
        {
            return ((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico).ComDataHora(datahora);
        }

        internal static object ComUsuario(object statusDocumentoAuxiliarOrdemServico, object usuario)
        {
            return ((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico).ComUsuario((string)usuario);
        }

        internal static object MontarStatusDocumentoAuxiliarOrdemServico(object statusDocumentoAuxiliarOrdemServico)
        {
            // Calls Build on the builder; its result is handed back as object.
            return ((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico).Build();
        }

        #endregion

        #region Movimentacao

        internal static object SetarStatusDocumentoAuxiliarOrdemServico(object movimentacaoFactory, object statusDocumentoAuxiliarOrdemServico)
        {
            // The status argument must be a StatusDocumentoAuxiliarOrdemServico instance or the
            // cast throws.
            return ((MovimentacaoFactory)movimentacaoFactory).SetarStatusDocumentoAuxiliarOrdemServico((StatusDocumentoAuxiliarOrdemServico)statusDocumentoAuxiliarOrdemServico);
        }

        internal static object SetarDataHoraRecebimento(object movimentacaoFactory, DateTime dataHoraRecebimento)
        {
            return ((MovimentacaoFactory)movimentacaoFactory).SetarDataHoraRecebimento(dataHoraRecebimento);
        }

        internal static object SetarAtendimento(object movimentacaoFactory, object atendimento)
        {
            // The cast names the Infrastructure.Crosscutting model Atendimento by its full name,
            // so only that type is accepted here.
            return ((MovimentacaoFactory)movimentacaoFactory).SetarAtendimento((MelriRa.Infrastructure.Crosscutting.Model.Atendimentos.Atendimento)atendimento);
        }

        internal static object SetarTecnico(object movimentacaoFactory, object tecnico)
        {
            // The technician must be a PessoaHistorico from the PessoasHistorico aggregate.
            return ((MovimentacaoFactory)movimentacaoFactory).SetarTecnico((PessoaHistorico)tecnico);
        }

        #endregion

        #region Atendimento

        internal static object CriarAtendimento(object atendimentoFactory, int codigo)
        {
            // The integer codigo is passed unchanged to AtendimentoFactory.Criar.
            return ((AtendimentoFactory)atendimentoFactory).Criar(codigo);
        }

        #endregion

        #region FormaPagamento

        internal static int ObterQuantidadeParcela(object formaPagamento)
        {
            // Returns the number of installments as a plain int for arithmetic in the caller.
            return ((FormaPagamento)formaPagamento).QuantidadeParcela;
        }

        /// <summary>
        /// Returns the interval in days between due dates as a plain int.
        /// </summary>
        internal static int ObterDiasIntervalo(object formaPagamento)
        {
            return ((FormaPagamento)formaPagamento).DiasIntervalo;
        }

        internal static object ProjetarFormaPagamento(object formaPagamento)
        {
            // Projects the FormaPagamento to a DTO through FormaPagamentoMobileProjection. The
            // three readers below cast to FormaPagamentoDto, so they take this projected object
            // rather than the FormaPagamento itself.
            return FormaPagamentoMobileProjection.ProjectedAsDto((FormaPagamento)formaPagamento);
        }

        internal static bool ObterIsMesReferenciaPrimeiroVencimento(object formaPagamentoDto)
        {
            // Reads whether the first due date's reference is a month, taken from the DTO.
            return ((FormaPagamentoDto)formaPagamentoDto).IsMesReferenciaPrimeiroVencimento;
        }

        internal static int ObterMesPrimeiroVencimento(object formaPagamentoDto)
        {
            return ((FormaPagamentoDto)formaPagamentoDto).MesPrimeiroVencimento;
        }

        internal static int ObterDiaPrimeiroVencimento(object formaPagamentoDto)
        {
            return ((FormaPagamentoDto)formaPagamentoDto).DiaPrimeiroVencimento;
        }

        #endregion

        #region Parcelas

        internal static ObjectId ObterContaReferencia(object parcelaMobile)
        {
            // Casts by full name to the ParcelaMobile in MovimentacoesReferenciadas; the next two
            // readers use the same type.
            return ((MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.ParcelaMobile)parcelaMobile).ContaReferencia;
        }

        internal static int ObterEspeciePagamentoCodigo(object parcelaMobile)
        {
            return ((MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.ParcelaMobile)parcelaMobile).EspeciePagamentoCodigo;
        }

        internal static DateTime ObterVencimento(object parcelaMobile)
        {
            return ((MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.ParcelaMobile)parcelaMobile).Vencimento;
        }

        internal static object ObterEspeciePagamento(int codigo)
        {
            // Looks the payment species up by numeric code through
            // EspeciePagamentoValueObjectService. The result suits SetarEspeciePagamento, which
            // requires an EspeciePagamento.
            return EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(codigo);
        }

        internal static object SetarOrdem(object parcelaFactory, int ordem)
        {
            // The ParcelaFactory setters in this region each cast the factory and one value to the
            // factory's parameter type, then return the factory method's result.
            return ((ParcelaFactory)parcelaFactory).SetarOrdem(ordem);
        }

        internal static object SetarDescricao(object parcelaFactory, object descricao)
        {
            return ((ParcelaFactory)parcelaFactory).SetarDescricao((string)descricao);
        }

        internal static object SetarCentroCusto(object parcelaFactory, object centroCusto)
        {
            return ((ParcelaFactory)parcelaFactory).SetarCentroCusto((CentroCusto)centroCusto);
        }

        internal static object SetarConta(object parcelaFactory, object conta)
        {
            return ((ParcelaFactory)parcelaFactory).SetarConta((Conta)conta);
        }

        internal static object SetarEspeciePagamento(object parcelaFactory, object especiePagamento)
        {
            return ((ParcelaFactory)parcelaFactory).SetarEspeciePagamento((EspeciePagamento)especiePagamento);
        }

        internal static object SetarNomeUsuario(object parcelaFactory, object nomeUsuario)
        {
            return ((ParcelaFactory)parcelaFactory).SetarNomeUsuario((string)nomeUsuario);
        }

        internal static object SetarVencimento(object parcelaFactory, DateTime vencimento)
        {
            return ((ParcelaFactory)parcelaFactory).SetarVencimento(vencimento);
        }

        internal static object SetarPlanoConta(object parcelaFactory, object planoConta)
        {
            return ((ParcelaFactory)parcelaFactory).SetarPlanoConta((PlanoConta)planoConta);
        }

        internal static object SetarDataEmissao(object parcelaFactory, DateTime dataEmissao)
        {
            return ((ParcelaFactory)parcelaFactory).SetarDataEmissao(dataEmissao);
        }

        internal static object SetarEmpresa(object parcelaFactory, object empresa)
        {
            // Company and person are both cast to Pessoa, so swapping the two arguments would not
            // be caught by a cast error.
            return ((ParcelaFactory)parcelaFactory).SetarEmpresa((Pessoa)empresa);
        }

        internal static object SetarPessoa(object parcelaFactory, object pessoa)
        {
            return ((ParcelaFactory)parcelaFactory).SetarPessoa((Pessoa)pessoa);
        }

        internal static object SetarValor(object parcelaFactory, decimal valor)
        {
            return ((ParcelaFactory)parcelaFactory).SetarValor(valor);
        }

        internal static object SetarJuro(object parcelaFactory, object juro)
        {
            // Juro is cast to the IJuro interface, so any implementation is accepted, while multa
            // below must be the concrete Multa type.
            return ((ParcelaFactory)parcelaFactory).SetarJuro((IJuro)juro);
        }

        internal static object SetarMulta(object parcelaFactory, object multa)
        {
            return ((ParcelaFactory)parcelaFactory).SetarMulta((Multa)multa);
        }

        internal static object CriarParcela(object parcelaFactory)
        {
            // Builds the installment from whatever the factory holds at the time of the call.
            return ((ParcelaFactory)parcelaFactory).Criar();
        }

        internal static decimal ObterValorParcela(object parcela)
        {
            // Reads Valor from a built Parcela, not from a ParcelaFactory.
            return ((Parcela)parcela).Valor;
        }

        /// <summary>
        /// Unlike the other helpers, this one changes the HistoricoPersistencia in place and
        /// returns nothing.
        /// </summary>
        internal static void SetarValorHistorico(object historicoPersistencia, decimal valor)
        {
            ((HistoricoPersistencia)historicoPersistencia).SetarValor(valor);
        }

        #endregion

        #region Financeiro

        internal static object ObterFinanceiro(object configuracao)
        {
            // Getters in this region go from Configuracao to its Financeiro section, then to
            // individual settings, each returned as object.
            return ((Configuracao)configuracao).Financeiro;
        }

        internal static object ObterDiasCarenciaJuroMulta(object financeiro)
        {
            return ((Financeiro)financeiro).DiasCarenciaJuroMulta;
        }

        internal static object ObterPercentualJuro(object financeiro)
        {
            return ((Financeiro)financeiro).PercentualJuro;
        }

        internal static object ObterTipoCalculoJuro(object financeiro)
        {
            return ((Financeiro)financeiro).TipoCalculoJuro;
        }

        internal static object ObterPercentualMulta(object financeiro)
        {
            return ((Financeiro)financeiro).PercentualMulta;
        }

        internal static object ObterEvitarVencimentosEmFinaisDeSemana(object financeiro)
        {
            return ((Financeiro)financeiro).EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento;
        }

        internal static int ObterValorInteiro(object inteiro)
        {
            // The Tipos namespace is not imported, so the full name is written out. For Decimal
            // this also keeps the type apart from System.Decimal, which the using System directive
            // brings in.
            return ((MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro)inteiro).Valor;
        }

        internal static decimal ObterValorDecimal(object valorDecimal)
        {
            // Unwraps the configuration Decimal wrapper to a plain decimal Valor.
            return ((MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Decimal)valorDecimal).Valor;
        }

        #endregion

        #region Juros

        internal static object SetarDiasCarenciaJuro(object juroFactory, int diasCarencia)
        {
            // JuroFactory setters take a grace period in days, a decimal percentage and an int
            // type, each returning the factory method's result.
            return ((JuroFactory)juroFactory).SetarDiasCarencia(diasCarencia);
        }

        internal static object SetarPercentualJuro(object juroFactory, decimal percentual)
        {
            return ((JuroFactory)juroFactory).SetarPercentual(percentual);
        }

        internal static object SetarTipoJuro(object juroFactory, int tipo)
        {
            // The interest type is passed as a plain int.
            return ((JuroFactory)juroFactory).SetarTipo(tipo);
        }

        internal static object CriarJuro(object juroFactory)
        {
            // Produces the interest object that SetarJuro later casts to IJuro.
            return ((JuroFactory)juroFactory).Criar();
        }

        #endregion

        #region Multas

        internal static object SetarPercentualMulta(object multaFactory, decimal percentual)
        {
            // MultaFactory follows the interest pattern but has only a percentage and a grace
            // period, with no type.
            return ((MultaFactory)multaFactory).SetarPercentual(percentual);
        }

        internal static object SetarDiasCarenciaMulta(object multaFactory, int diasCarencia)
        {
            return ((MultaFactory)multaFactory).SetarDiasCarencia(diasCarencia);
        }

        internal static object CriarMulta(object multaFactory)
        {
            // Produces the fine that SetarMulta casts back to Multa.
            return ((MultaFactory)multaFactory).Criar();
        }

        #endregion

        #region PagamentoRecebimento

        internal static object CriarPagamentoRecebimento(object pagamentoRecebimentoFactory)
        {
            // No setters for PagamentoRecebimentoFactory exist here; this method only calls Criar
            // on a factory already prepared elsewhere.
            return ((PagamentoRecebimentoFactory)pagamentoRecebimentoFactory).Criar();
        }

        #endregion
    }
}
