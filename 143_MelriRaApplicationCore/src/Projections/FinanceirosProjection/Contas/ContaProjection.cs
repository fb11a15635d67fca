/*
 * Converts bank account entities to ContaDto objects and back. A Conta is projected by layering
 * shared entity fields, its own description and accounting code, and then agency and boleto data
 * onto one dto. SaldoConta balances are projected separately into the same dto shape, carrying
 * only identity, description, balance and active flag. Collection overloads map each item through
 * the matching single-item projection. Morfar rebuilds a Conta from a dto through the ContaFactory
 * builder, reading agency and boleto settings from the dto's nested Agencia.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class ContaProjection
    {
        /// <summary>
        /// A null conta yields a ContaDtoNull rather than null, so callers can read the result
        /// without a null check; otherwise the steps below fill one dto instance in order.
        /// </summary>
        public static ContaDto ProjectedAsDto(this Conta conta)
        {
            if (conta.IsNull())
                return new ContaDtoNull();

            // Shared entity fields are copied first by EntityProjection, and the cast relies on it
            // handing back a ContaDto.
            var dto = (ContaDto)EntityProjection.ProjectedAsDto(new ContaDto(), conta);
            conta.ProjectedAs(dto);
            conta.ToDo<Agencia>(x=>x.ProjectedAsAgencia(dto));
            conta.ToDo<AgenciaBoleto>(x=>x.ProjectedAsAgenciaBoleto(dto));
            return dto;
        }

        private static void ProjectedAs(this Conta conta, ContaDto contaDto)
        {
            contaDto.Descricao = conta.Descricao;
            contaDto.CodigoContabil = conta.CodigoContabil.ToStringEmptyWhenNull();
        }

        public static IEnumerable<ContaDto> ProjectedAsCollectionDto(this IEnumerable<Conta> contas)
        {
            var contasList = contas.ToListEmptyWhenNull();

            // With no items, an empty List<ContaDtoNull> is returned, which covariance accepts as
            // IEnumerable<ContaDto>. Otherwise the Select is deferred, so each enumeration re-runs
            // the projection; the method group binds to the Conta overload.
            return contasList.Any() ? contasList.Select(ProjectedAsDto) : new List<ContaDtoNull>();
        }

        /// <summary>
        /// Builds the dto directly instead of through EntityProjection, so every field other than
        /// Descricao, Saldo, Id and Ativo keeps its default.
        /// </summary>
        private static ContaDto ProjectedAsDto(this SaldoConta saldoConta)
        {
            var dto = new ContaDto
            {
                Descricao = saldoConta.ContaDescricao,
                Saldo = saldoConta.Valor
            };
            // Id comes from the referenced account, not from the balance row, so balances of the
            // same account carry that account's Id.
            dto.Id = saldoConta.ContaReferencia.ToStringEmptyWhenDefault();
            dto.Ativo = saldoConta.ContaAtivo;
            return dto;
        }

        public static IEnumerable<ContaDto> ProjectedAsCollectionDto(this IEnumerable<SaldoConta> saldosConta)
        {
            var saldosContaList = saldosConta.ToListEmptyWhenNull();

            // Same empty and deferred behaviour as the Conta overload; here the method group binds
            // to the private SaldoConta projection above.
            return saldosContaList.Any() ? saldosContaList.Select(ProjectedAsDto) : new List<ContaDtoNull>();
        }

        /// <summary>
        /// Chains ContaFactory setters and ends with Criar, which produces the entity. Nested dtos
        /// are turned back into domain values by their own Morfar, or by a factory's Criar from
        /// their Codigo. Banco, PlanoConta, CentroCusto and BancoPessoa are passed only as
        /// identifiers: IdSequencial, CodigoUnico and Id. Agencia and Agencia.Boleto are
        /// dereferenced throughout, so both must be non-null. When Boleto is a BoletoDtoNull, its
        /// members still feed the other setters; only the SetarBoleto flag records that there is no
        /// boleto.
        /// </summary>
        public static Conta Morfar(this ContaDto contaDto)
        {
            if (!contaDto.Is<ContaDtoNull>())
                return ContaFactory.Init()
                .SetarId(contaDto.Id)
                .SetarAtivo(contaDto.Ativo)
                .SetarVersao(contaDto.Versao)
                .SetarDescricao(contaDto.Descricao)
                .SetarCodigoContabil(contaDto.CodigoContabil)
                .SetarBanco(contaDto.Agencia.Banco.IdSequencial)
                .SetarBoleto(!contaDto.Agencia.Boleto.Is<BoletoDtoNull>())
                .SetarCarteira(contaDto.Agencia.Boleto.Carteira.Morfar())
                .SetarCodigoCedente(contaDto.Agencia.Boleto.CodigoCedente)
                .SetarContrato(contaDto.Agencia.Boleto.Contrato)
                .SetarConvenio(contaDto.Agencia.Boleto.Convenio)
                .SetarDiasIniciarCobrancaDaMulta(contaDto.Agencia.Boleto.DiasIniciarCobrancaDaMulta)
                .SetarDiasIniciarCobrancaDeJuro(contaDto.Agencia.Boleto.DiasIniciarCobrancaDeJuro)
                .SetarDiasPrimeiraInstrucao(contaDto.Agencia.Boleto.DiasPrimeiraInstrucao)
                .SetarDiasSegundaInstrucao(contaDto.Agencia.Boleto.DiasSegundaInstrucao)
                .SetarDigitoAgencia(contaDto.Agencia.DigitoAgencia)
                .SetarDigitoCodigoCedente(contaDto.Agencia.Boleto.DigitoCodigoCedente)
                .SetarDigitoConta(contaDto.Agencia.DigitoConta)
                .SetarEspecieTitulo(contaDto.Agencia.Boleto.EspecieTitulo.Morfar())
                .SetarFinalidadeArquivoRemessaRetorno(MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.FinalidadesArquivo.FinalidadeArquivoRemessaRetornoFactory.Init().Criar(contaDto.Agencia.Boleto.FinalidadeArquivoRemessaRetorno.Codigo))
                .SetarFormaCadastramento(contaDto.Agencia.Boleto.FormaCadastramento.Morfar())
                .SetarIdentificacaoAceiteNaoAceite(MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.IdentificacoesAceite.IdentificacaoAceiteNaoAceiteFactory.Init().Criar(contaDto.Agencia.Boleto.IdentificacaoAceiteNaoAceite.Codigo))
                .SetarLayoutArquivoRemessaRetorno(MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo.LayoutArquivoRemessaRetornoFactory.Init().Criar(contaDto.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo))
                .SetarLocalPagamento(contaDto.Agencia.Boleto.LocalPagamento)
                .SetarNumeroAgencia(contaDto.Agencia.NumeroAgencia)
                .SetarNumeroConta(contaDto.Agencia.NumeroConta)
                .SetarOperacao(contaDto.Agencia.Boleto.Operacao)
                .SetarOutrasInstrucoes(contaDto.Agencia.Boleto.OutrasInstrucoes)
                .SetarPercentualJuroMensal(contaDto.Agencia.Boleto.PercentualJuroMensal)
                .SetarPercentualMulta(contaDto.Agencia.Boleto.PercentualMulta)
                .SetarSolucao(MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.Solucoes.SolucaoFactory.Init().Criar(contaDto.Agencia.Boleto.Solucao.Codigo))
                .SetarTipoCobranca(contaDto.Agencia.Boleto.TipoCobranca.Morfar())
                .SetarTipoDistribuicao(contaDto.Agencia.Boleto.TipoDistribuicao.Morfar())
                .SetarTipoEmissao(contaDto.Agencia.Boleto.TipoEmissao.Morfar())
                .SetarTipoTransmissao(contaDto.Agencia.Boleto.TipoTransmissao.Morfar())
                .SetarIdContaDePagar(contaDto.Agencia.Boleto.IdContaDePagar)
                .SetarPrimeiraInstrucao(contaDto.Agencia.Boleto.PrimeiraInstrucao.Morfar())
                .SetarSegundaInstrucao(contaDto.Agencia.Boleto.SegundaInstrucao.Morfar())
                .SetarBeneficiario(contaDto.Agencia.Boleto.Beneficiario)
                .SetarSequenciaInicialNossoNumero(contaDto.Agencia.Boleto.SequenciaInicialNossoNumero)
                .SetarDiretorioArquivoRemessa(contaDto.Agencia.Boleto.DiretorioArquivoRemessa)
                .SetarDiretorioArquivoRetorno(contaDto.Agencia.Boleto.DiretorioArquivoRetorno)
                .SetarDataUltimaRemessa(contaDto.Agencia.Boleto.DataRemessa)
                .SetarSequenciaRemessaDiaria(contaDto.Agencia.Boleto.NumeroSequencialArquivoRemessa)
                .SetarNumeroSequencialArquivo(contaDto.Agencia.Boleto.NumeroSequencialArquivo)
                .SetarDiasAntesVencimentoParaAplicarDesconto(contaDto.Agencia.Boleto.DiasAntesVencimentoParaAplicarDesconto)
                .SetarPercentualDesconto(contaDto.Agencia.Boleto.PercentualDesconto)
                .SetarMostrarComprovanteEntrega(contaDto.Agencia.Boleto.MostrarComprovanteEntrega)
                .SetarFormatoCarne(contaDto.Agencia.Boleto.FormatoCarne)
                    //Banco Pessoa
                .SetarCnpjBanco(contaDto.Agencia.CnpjBanco)
                .SetarEnderecoBanco(contaDto.Agencia.EnderecoBanco.Morfar(false))
                .SetarCodigoExclusivoBanese(contaDto.Agencia.Boleto.CodigoExclusivoBanese)
                .SetarBancoPessoa(contaDto.Agencia.BancoPessoa.Id)

                .SetarPlanoConta(contaDto.Agencia.PlanoConta.CodigoUnico)
                .SetarCentroCusto(contaDto.Agencia.CentroCusto.CodigoUnico)
                .Criar();
            // A ContaDtoNull maps to null rather than to a domain object, so callers must check
            // the result.
            return null;
        }
    }
}
