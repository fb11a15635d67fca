/*
 * Defines a bank branch configured for issuing boletos, as a set of persisted settings: cedente
 * identifiers, interest, fine and discount rules, printed instructions, remittance and return file
 * options, and numbering counters. Related records are held twice, as stored keys and as loaded
 * objects that callers attach through the Setar methods. The ContaBoletoProxy getter runs an
 * AgenciaBoletoVisitor over the instance and copies what it collects into a
 * ContaBoletoProxyFactory builder, which produces the IContaBoletoProxy used by the boleto code.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos.Remessa;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos.Retorno;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;
using System;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
using MelriRa.Infrastructure.Crosscutting.Helpers.Text;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    /// <summary>
    /// Settings are read-only from outside, because every property has a protected setter. Nothing
    /// in this class assigns them, so values reach an instance only through code in the class
    /// hierarchy or through whatever materializes it.
    /// </summary>
    public class AgenciaBoleto : AgenciaBase<BancoBoleto>, IAgenciaBoleto
    {
        /// <summary>
        /// These identifiers go to the proxy unchanged. No format, length or empty-string checks
        /// happen here.
        /// </summary>
        public virtual string CodigoCedente { get; protected set; }
        public virtual string DigitoCodigoCedente { get; protected set; }        
        public virtual string Operacao { get; protected set; }
        public virtual string Convenio { get; protected set; }
        public virtual string Contrato { get; protected set; }
        /// <summary>
        /// Each charge rule pairs a day count with a percentage. Both pass to the proxy as stored,
        /// with no range checks, so a zero or negative value reaches the builder as it is.
        /// </summary>
        public virtual int DiasIniciarCobrancaDeJuro { get; protected set; }
        public virtual decimal PercentualJuroMensal { get; protected set; }
        public virtual int DiasIniciarCobrancaDaMulta { get; protected set; }
        public virtual decimal PercentualMulta { get; protected set; }
        public virtual int DiasAntesVencimentoParaAplicarDesconto { get; protected set; }
        public virtual decimal PercentualDesconto { get; protected set; }
        public virtual string LocalPagamento { get; protected set; }
        public virtual string OutrasInstrucoes { get; protected set; }
        /// <summary>
        /// Each instruction has its own day count. The proxy receives the first and second pairs
        /// through separate setters, in the visitor's code form.
        /// </summary>
        public virtual Instrucao PrimeiraInstrucao { get; protected set; }
        public virtual int DiasPrimeiraInstrucao { get; protected set; }
        public virtual Instrucao SegundaInstrucao { get; protected set; }
        public virtual int DiasSegundaInstrucao { get; protected set; }
        public virtual IdentificacaoAceiteNaoAceite IdentificacaoAceiteNaoAceite { get; protected set; }
        /// <summary>
        /// Layout and purpose of the remittance and return files. The purpose is passed to the
        /// proxy as a code taken from the visitor.
        /// </summary>
        public virtual LayoutArquivoRemessaRetorno LayoutArquivoRemessaRetorno { get; protected set; }
        public virtual FinalidadeArquivoRemessaRetorno FinalidadeArquivoRemessaRetorno { get; protected set; }
        public virtual TipoEmissao TipoEmissao { get; protected set; }
        public virtual TipoTransmissao TipoTransmissao { get; protected set; }
        public virtual string IdContaDePagar { get; protected set; }
        public virtual TipoDistribuicao TipoDistribuicao { get; protected set; }
        public virtual TipoCobranca TipoCobranca { get; protected set; }
        public virtual FormaCadastramento FormaCadastramento { get; protected set; }
        public virtual EspecieTitulo EspecieTitulo { get; protected set; }
        public virtual Carteira Carteira { get; protected set; }
        public virtual MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.Solucoes.Solucao SolucaoCef { get; protected set; }
        public virtual string Beneficiario { get; protected set; }
        /// <summary>
        /// The starting nosso número sequence and the file directories are stored here, but the
        /// proxy chain below does not pass them on.
        /// </summary>
        public virtual long SequenciaInicialNossoNumero { get; protected set; }
        public virtual string DiretorioArquivoRemessa { get; protected set; }
        public virtual string DiretorioArquivoRetorno { get; protected set; }
        /// <summary>
        /// Remittance counters for the last remittance date, the daily sequence and the file
        /// sequence. This class reads and updates none of them.
        /// </summary>
        public virtual DateTime DataUltimaRemessa { get; protected set; }
        public virtual int SequenciaRemessaDiaria { get; protected set; }
        public virtual int NumeroSequencialArquivo { get; protected set; }
        public virtual bool MostrarComprovanteEntrega { get; protected set; }
        public virtual bool FormatoCarne { get; protected set; }
        public virtual string CodigoExclusivoBanese { get; protected set; }

        /// <summary>
        /// Persisted keys of related records: an ObjectId for the bank person and unique codes for
        /// the chart-of-accounts entry and the cost center. The matching object properties below
        /// are separate from these keys.
        /// </summary>
        public virtual ObjectId BancoPessoaReferencia { get; protected set; }
        public virtual string PlanoContaCodigoUnico { get; protected set; }
        public virtual string CentroCustoCodigoUnico { get; protected set; }

        /// <summary>
        /// The loaded bank person. SetarBancoPessoa only assigns this object and leaves
        /// BancoPessoaReferencia unchanged, so the key and the object can disagree if only one of
        /// them is set.
        /// </summary>
        public virtual Pessoa BancoPessoa { get; set; }
        public virtual void SetarBancoPessoa(Pessoa bancoPessoa)
        {
            BancoPessoa = bancoPessoa;
        }

        public virtual PlanoConta PlanoConta { get; set; }
        /// <summary>
        /// Like SetarBancoPessoa, this assigns only the object, not PlanoContaCodigoUnico.
        /// </summary>
        public virtual void SetarPlanoConta(PlanoConta planoConta)
        {
            PlanoConta = planoConta;
        }

        public virtual CentroCusto CentroCusto { get; set; }
        /// <summary>
        /// This assigns only the object, not CentroCustoCodigoUnico.
        /// </summary>
        public virtual void SetarCentroCusto(CentroCusto centroCusto)
        {
            CentroCusto = centroCusto;
        }

        /// <summary>
        /// The proxy is not cached. Each read creates a new visitor and a new builder chain, so it
        /// reflects the instance's state at the time of that read.
        /// </summary>
        public virtual IContaBoletoProxy ContaBoletoProxy
        {
            get
            {
                // Visitar fills the visitor from this instance, and it must run before the builder
                // reads the visitor's members. Some of those members, such as NumeroAgencia,
                // NumeroConta and VariacaoCarteira, are not declared in this class.
                var bancoBoleto = new AgenciaBoletoVisitor();
                Visitar(bancoBoleto);

                // Every setter in the chain takes its value from the visitor, never from this
                // class's properties directly. Enum-like settings arrive as codes, such as
                // CarteiraCodigo and EspecieTituloCodigo. Criar runs last and returns the built
                // IContaBoletoProxy.
                return ContaBoletoProxyFactory.Init()
                    .SetarAceite(bancoBoleto.Aceite)
                    .SetarCarteira(bancoBoleto.CarteiraCodigo)
                    .SetarCodigoBanco(bancoBoleto.BancoCodigo)
                    .SetarCodigoCedente(bancoBoleto.CodigoCedente)
                    .SetarConvenio(bancoBoleto.Convenio)
                    .SetarDiasIniciarCobrancaDeJuros(bancoBoleto.DiasIniciarCobrancaDeJuros)
                    .SetarDiasIniciarCobrancaDeMulta(bancoBoleto.DiasIniciarCobrancaDeMulta)
                    .SetarDiasAntesVencimentoParaAplicarDesconto(bancoBoleto.DiasAntesVencimentoParaAplicarDesconto)
                    .SetarPercentualDesconto(bancoBoleto.PercentualDesconto)
                    .SetarDiasPrimeiraInstrucao(bancoBoleto.DiasPrimeiraInstrucao)
                    .SetarDiasSegundaInstrucao(bancoBoleto.DiasSegundaInstrucao)
                    .SetarDigitoAgencia(bancoBoleto.DigitoAgencia)
                    .SetarDigitoCodigoCedente(bancoBoleto.DigitoCodigoCedente)
                    .SetarDigitoConta(bancoBoleto.DigitoConta)
                    .SetarEspecieTitulo(bancoBoleto.EspecieTituloCodigo)
                    .SetarFinalidadeArquivoRemessaRetorno(bancoBoleto.FinalidadeArquivoRemessaRetornoCodigo)
                    .SetarFormaCadastramento(bancoBoleto.FormaCadastramentoCodigo)
                    .SetarLocalPagamento(bancoBoleto.LocalPagamento)
                    .SetarNumeroAgencia(bancoBoleto.NumeroAgencia)
                    .SetarNumeroConta(bancoBoleto.NumeroConta)
                    .SetarOperacao(bancoBoleto.Operacao)
                    .SetarPercentualJuroMora(bancoBoleto.PercentualJuro)
                    .SetarPercentualMulta(bancoBoleto.PercentualMulta)
                    .SetarPrimeiraInstrucao(bancoBoleto.PrimeiraInstrucaoCodigo)
                    .SetarSegundaInstrucao(bancoBoleto.SegundaInstrucaoCodigo)
                    .SetarSolucao(bancoBoleto.SolucaoCodigo)
                    .SetarTipoCobranca(bancoBoleto.TipoCobrancaCodigo)
                    .SetarTipoDistribuicao(bancoBoleto.TipoDistribuicaoCodigo)
                    .SetarTipoEmissao(bancoBoleto.TipoEmissaoCodigo)
                    .SetarTipoTransmissao(bancoBoleto.TipoTransmissaoCodigo)
                    .SetarIdContaDePagar(bancoBoleto.IdContaDePagar)
                    .SetarVariacaoCarteira(bancoBoleto.VariacaoCarteira)
                    .SetarOutrasInstrucoes(bancoBoleto.OutrasInstrucoes)
                    .SetarMostrarComprovanteEntrega(bancoBoleto.MostrarComprovanteEntrega)
                    .SetarFormatoCarne(bancoBoleto.FormatoCarne)
                    .SetarTipoArquivo(bancoBoleto.TipoArquivo)
                    .SetarCodigoExclusivoBanese(bancoBoleto.CodigoExclusivoBanese)
                    .Criar();

            }
        }
    }
}
