/*
 * Fills the Agencia part of an existing ContaDto from an AgenciaBoleto, which holds bank and
 * agency data together with the settings used to issue and track bank slips. The method returns
 * nothing and writes into the ContaDto it is given, so the caller creates that ContaDto first.
 * Nested values such as bank, address, wallet, instructions and the various type codes go through
 * their own ProjectedAsDto extensions. Text-like values are passed through ToStringEmptyWhenNull.
 * Numeric, flag and date values are copied as they are.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    /// <summary>
    /// Holds the single extension method that turns an AgenciaBoleto into the AgenciaDto part of a
    /// ContaDto, including its nested BoletoDto.
    /// </summary>
    public static class AgenciaBoletoProjection
    {
        /// <summary>
        /// Extension on AgenciaBoleto whose only output is the new AgenciaDto assigned to
        /// contaDto.Agencia; contaDto itself is never checked, so it must be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void ProjectedAsAgenciaBoleto(this AgenciaBoleto agenciaBoleto, ContaDto contaDto)
        {
            // With no agency the method returns before touching contaDto, so any Agencia value it
            // already had stays in place rather than being cleared.
            if (agenciaBoleto.IsNull())
            {
                return;
            }

            // Assigns a whole new AgenciaDto, replacing any earlier one; AgenciaProjection writes
            // the same property, so whichever projection runs last wins. Some names differ between
            // source and target: SolucaoCef becomes Solucao, SequenciaRemessaDiaria becomes
            // NumeroSequencialArquivoRemessa and DataUltimaRemessa becomes DataRemessa.
            // BancoPessoa, PlanoConta and CentroCusto sit on the AgenciaDto beside Boleto, not
            // inside it.
            contaDto.Agencia = new AgenciaDto
            {
                Banco = agenciaBoleto.Banco.ProjectedAsDto(),
                DigitoAgencia = agenciaBoleto.DigitoAgencia.ToStringEmptyWhenNull(),
                NumeroAgencia = agenciaBoleto.NumeroAgencia.ToStringEmptyWhenNull(),
                DigitoConta = agenciaBoleto.DigitoConta.ToStringEmptyWhenNull(),
                NumeroConta = agenciaBoleto.NumeroConta.ToStringEmptyWhenNull(),
                CnpjBanco = agenciaBoleto.CnpjBanco.ToStringEmptyWhenNull(),
                EnderecoBanco = agenciaBoleto.EnderecoBanco.ProjectedAsDto(),
                Boleto = new BoletoDto
                {
                    Carteira = agenciaBoleto.Carteira.ProjectedAsDto(),
                    CodigoCedente = agenciaBoleto.CodigoCedente.ToStringEmptyWhenNull(),
                    Contrato = agenciaBoleto.Contrato.ToStringEmptyWhenNull(),
                    Convenio = agenciaBoleto.Convenio.ToStringEmptyWhenNull(),
                    DiasIniciarCobrancaDaMulta = agenciaBoleto.DiasIniciarCobrancaDaMulta,
                    DiasIniciarCobrancaDeJuro = agenciaBoleto.DiasIniciarCobrancaDeJuro,
                    DiasPrimeiraInstrucao = agenciaBoleto.DiasPrimeiraInstrucao,
                    DiasSegundaInstrucao = agenciaBoleto.DiasSegundaInstrucao,
                    DigitoCodigoCedente = agenciaBoleto.DigitoCodigoCedente.ToStringEmptyWhenNull(),
                    EspecieTitulo = agenciaBoleto.EspecieTitulo.ProjectedAsDto(),
                    FinalidadeArquivoRemessaRetorno = agenciaBoleto.FinalidadeArquivoRemessaRetorno.ProjectedAsDto(),
                    FormaCadastramento = agenciaBoleto.FormaCadastramento.ProjectedAsDto(),
                    IdentificacaoAceiteNaoAceite = agenciaBoleto.IdentificacaoAceiteNaoAceite.ProjectedAsDto(),
                    LayoutArquivoRemessaRetorno = agenciaBoleto.LayoutArquivoRemessaRetorno.ProjectedAsDto(),
                    LocalPagamento = agenciaBoleto.LocalPagamento,
                    Operacao = agenciaBoleto.Operacao.ToStringEmptyWhenNull(),
                    OutrasInstrucoes = agenciaBoleto.OutrasInstrucoes.ToStringEmptyWhenNull(),
                    PrimeiraInstrucao = agenciaBoleto.PrimeiraInstrucao.ProjectedAsDto(),
                    SegundaInstrucao = agenciaBoleto.SegundaInstrucao.ProjectedAsDto(),
                    PercentualJuroMensal = agenciaBoleto.PercentualJuroMensal,
                    PercentualMulta = agenciaBoleto.PercentualMulta,
                    Solucao = agenciaBoleto.SolucaoCef.ProjectedAsDto(),
                    TipoCobranca = agenciaBoleto.TipoCobranca.ProjectedAsDto(),
                    TipoDistribuicao = agenciaBoleto.TipoDistribuicao.ProjectedAsDto(),
                    TipoEmissao = agenciaBoleto.TipoEmissao.ProjectedAsDto(),
                    TipoTransmissao = agenciaBoleto.TipoTransmissao.ProjectedAsDto(),
                    IdContaDePagar = agenciaBoleto.IdContaDePagar.ToStringEmptyWhenNull(),
                    Beneficiario = agenciaBoleto.Beneficiario.ToStringEmptyWhenNull(),
                    SequenciaInicialNossoNumero = agenciaBoleto.SequenciaInicialNossoNumero,
                    DiretorioArquivoRemessa = agenciaBoleto.DiretorioArquivoRemessa.ToStringOrEmpty(),
                    DiretorioArquivoRetorno = agenciaBoleto.DiretorioArquivoRetorno.ToStringEmptyWhenNull(),
                    NumeroSequencialArquivoRemessa = agenciaBoleto.SequenciaRemessaDiaria,
                    NumeroSequencialArquivo = agenciaBoleto.NumeroSequencialArquivo,
                    DataRemessa = agenciaBoleto.DataUltimaRemessa,
                    DiasAntesVencimentoParaAplicarDesconto = agenciaBoleto.DiasAntesVencimentoParaAplicarDesconto,
                    PercentualDesconto = agenciaBoleto.PercentualDesconto,
                    MostrarComprovanteEntrega = agenciaBoleto.MostrarComprovanteEntrega,
                    FormatoCarne = agenciaBoleto.FormatoCarne,
                    CodigoExclusivoBanese = agenciaBoleto.CodigoExclusivoBanese.ToStringEmptyWhenNull(),
                },
                BancoPessoa = agenciaBoleto.BancoPessoa.ProjectedAsDto(),
                PlanoConta = agenciaBoleto.PlanoConta.ProjectedAsDto(),
                CentroCusto = agenciaBoleto.CentroCusto.ProjectedAsDto()
            };
        }
    }
}
