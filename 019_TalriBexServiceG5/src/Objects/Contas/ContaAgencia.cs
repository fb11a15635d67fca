/*
 * Bank-account settings used alongside boletos: agency and account numbers with their digits,
 * cedente data, juro and multa rules, remessa and retorno file settings, sequence counters, and
 * bank lookups. Each lookup such as Banco, Carteira, TipoCobranca or PrimeiraInstrucao appears
 * twice, as an object and as an integer id. The class has no logic; every value is stored as
 * assigned, so callers must keep paired values consistent.
 */
using System;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Contas
{
    public class ContaAgencia
    {
        public int Id { get; set; }
        /// <summary>
        /// Agency, account and cedente numbers and their digits are strings, so leading zeros
        /// survive as written.
        /// </summary>
        public string NumeroDaAgencia { get; set; }
        public string DigitoDaAgencia { get; set; }
        public string NumeroDaConta { get; set; }
        public string DigitoDaConta { get; set; }
        public string CodigoDoCedente { get; set; }
        public string DigitoCodigoDoCedente { get; set; }
        public string Operacao { get; set; }
        public string Convenio { get; set; }
        public string Contrato { get; set; }
        public IdentificacaoAceiteNaoAceite Aceite { get; set; }
        /// <summary>
        /// Day counts and percentages for juro and multa are stored only; nothing here computes
        /// charges from them.
        /// </summary>
        public int DiasIniciarCobrancaDeJuro { get; set; }
        public decimal PercentualJuroMensal { get; set; }
        public LeiauteArquivoRemessaRetorno LeiauteArquivoRemessaRetorno { get; set; }
        public string LocalPagamento { get; set; }
        public int DiasPrimeiraInstrucao { get; set; }
        public int DiasSegundaInstrucao { get; set; }
        public int DiasIniciarCobrancaDaMulta { get; set; }
        public decimal PercentualMulta { get; set; }
        public FinalidadeArquivoRemessaRetorno FinalidadeArquivoRemessaRetorno { get; set; }
        public string Instrucoes { get; set; }
        /// <summary>
        /// NumeroSequenciaArquivoRemessa and SequenciaRemessaDiaria are plain counters; the class
        /// does not advance them itself.
        /// </summary>
        public int NumeroSequenciaArquivoRemessa { get; set; }
        public int SequenciaRemessaDiaria { get; set; }
        public string CaminhoArquivoRemessa { get; set; }
        public string CaminhoArquivoRetorno { get; set; }
        /// <summary>
        /// A long, the same type as Boleto.NossoNumero.
        /// </summary>
        public long NumeroSequenciaNossoNumero { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataUltimaRemessa { get; set; }
        public DateTime DataInclusao { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// Each lookup object sits beside its integer id; setting one does not update the other.
        /// </summary>
        public Instrucao PrimeiraInstrucao { get; set; }
        public int PrimeiraInstrucaoId { get; set; }
        public Instrucao SegundaInstrucao { get; set; }
        public int SegundaInstrucaoId { get; set; }
        public Objects.Bancos.Banco Banco { get; set; }
        public int BancoId { get; set; }
        public Carteira Carteira { get; set; }
        public int CarteiraId { get; set; }
        public TipoCobranca TipoCobranca { get; set; }
        public int TipoCobrancaId { get; set; }
        public FormaCadastramento FormaCadastramento { get; set; }
        public int FormaCadastramentoId { get; set; }
        public TipoEmissao TipoEmissao { get; set; }
        public int TipoEmissaoId { get; set; }
        public EspecieTitulo EspecieTitulo { get; set; }
        public int EspecieTituloId { get; set; }
        public TipoDistribuicao TipoDistribuicao { get; set; }
        public int TipoDistribuicaoId { get; set; }
        public SolucaoCef SolucaoCef { get; set; }
        public bool EmitidoPorTerceiro { get; set; }
        public string Beneficiario { get; set; }
    }
}
