/*
 * Holds the collection account of a bank slip as an immutable IContaBoletoProxy. The constructor
 * copies each of its 39 arguments into the get-only property of the same name, with no validation
 * and no defaults, so whatever a caller passes, null strings and null codes included, is what
 * readers get back. The using brings in TipoArquivo, the only enum member.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    public class ContaBoletoProxy : IContaBoletoProxy
    {
        /// <summary>
        /// Arguments are positional in property order, and runs of same-typed values (six int?
        /// codes from especieTitulo to tipoTransmissao, six ints from primeiraInstrucao to
        /// diasIniciarCobrancaDeMulta) mean a misplaced argument still compiles; naming the
        /// arguments at the call keeps them matched to their properties.
        /// </summary>
        public ContaBoletoProxy(int codigoBanco, int? especieTitulo, int? formaCadastramento, int? tipoCobranca, int? tipoDistribuicao, int? tipoEmissao, int? tipoTransmissao, string idContaDePagar, int? solucao, string numeroAgencia, string digitoAgencia, string numeroConta, string digitoConta, string operacao, int carteira, string variacaoCarteira, string codigoCedente, string digitoCodigoCedente, string convenio, string contrato, int finalidadeArquivoRemessaRetorno, string aceite, string localPagamento, decimal percentualJuro, decimal percentualMulta, int primeiraInstrucao, int diasPrimeiraInstrucao, int segundaInstrucao, int diasSegundaInstrucao, int diasIniciarCobrancaDeJuros, int diasIniciarCobrancaDeMulta, string outrasInstrucoes, string beneficiario, int diasAntesVencimentoParaAplicarDesconto, decimal percentualDesconto, bool mostrarComprovanteEntrega, bool formatoCarne, TipoArquivo tipoArquivo, string codigoExclusivoBanese)
        {
            CodigoBanco = codigoBanco;
            EspecieTitulo = especieTitulo;
            FormaCadastramento = formaCadastramento;
            TipoCobranca = tipoCobranca;
            TipoDistribuicao = tipoDistribuicao;
            TipoEmissao = tipoEmissao;
            TipoTransmissao = tipoTransmissao;
            IdContaDePagar = idContaDePagar;
            Solucao = solucao;
            NumeroAgencia = numeroAgencia;
            DigitoAgencia = digitoAgencia;
            NumeroConta = numeroConta;
            DigitoConta = digitoConta;
            Operacao = operacao;
            Carteira = carteira;
            VariacaoCarteira = variacaoCarteira;
            CodigoCedente = codigoCedente;
            DigitoCodigoCedente = digitoCodigoCedente;
            Convenio = convenio;
            Contrato = contrato;
            FinalidadeArquivoRemessaRetorno = finalidadeArquivoRemessaRetorno;
            Aceite = aceite;
            LocalPagamento = localPagamento;
            PercentualJuro = percentualJuro;
            PercentualMulta = percentualMulta;
            PrimeiraInstrucao = primeiraInstrucao;
            DiasPrimeiraInstrucao = diasPrimeiraInstrucao;
            SegundaInstrucao = segundaInstrucao;
            DiasSegundaInstrucao = diasSegundaInstrucao;
            DiasIniciarCobrancaDeJuros = diasIniciarCobrancaDeJuros;
            DiasIniciarCobrancaDeMulta = diasIniciarCobrancaDeMulta;
            OutrasInstrucoes = outrasInstrucoes;
            Beneficiario = beneficiario;
            DiasAntesVencimentoParaAplicarDesconto = diasAntesVencimentoParaAplicarDesconto;
            PercentualDesconto = percentualDesconto;
            MostrarComprovanteEntrega = mostrarComprovanteEntrega;
            FormatoCarne = formatoCarne;
            TipoArquivo = tipoArquivo;
            CodigoExclusivoBanese = codigoExclusivoBanese;
        }

        /// <summary>
        /// CodigoBanco is a plain int and always holds a number; the six codes below it and Solucao
        /// are int?, so a caller can leave any of them null.
        /// </summary>
        public int CodigoBanco { get; }
        public int? EspecieTitulo { get; }
        public int? FormaCadastramento { get; }
        public int? TipoCobranca { get; }
        public int? TipoDistribuicao { get; }
        public int? TipoEmissao { get; }
        public int? TipoTransmissao { get; }
        public string IdContaDePagar { get; }
        public int? Solucao { get; }
        /// <summary>
        /// Agency, account and their check digits are strings, so leading zeros survive: agency
        /// 0123 stays 0123, where an int would become 123.
        /// </summary>
        public string NumeroAgencia { get; }
        public string DigitoAgencia { get; }
        public string NumeroConta { get; }
        public string DigitoConta { get; }
        public string Operacao { get; }
        public int Carteira { get; }
        public string VariacaoCarteira { get; }
        public string CodigoCedente { get; }
        public string DigitoCodigoCedente { get; }
        public string Convenio { get; }
        public string Contrato { get; }
        public int FinalidadeArquivoRemessaRetorno { get; }
        public string Aceite { get; }
        public string LocalPagamento { get; }
        /// <summary>
        /// PercentualJuro, PercentualMulta and PercentualDesconto are decimals held as given;
        /// nothing here turns them into amounts or checks their range.
        /// </summary>
        public decimal PercentualJuro { get; }
        public decimal PercentualMulta { get; }
        /// <summary>
        /// Each instruction pairs a code with a day count: PrimeiraInstrucao with
        /// DiasPrimeiraInstrucao, SegundaInstrucao with DiasSegundaInstrucao.
        /// </summary>
        public int PrimeiraInstrucao { get; }
        public int DiasPrimeiraInstrucao { get; }
        public int SegundaInstrucao { get; }
        public int DiasSegundaInstrucao { get; }
        public int DiasIniciarCobrancaDeJuros { get; }
        public int DiasIniciarCobrancaDeMulta { get; }
        public string OutrasInstrucoes { get; }
        public string Beneficiario { get; }
        public int DiasAntesVencimentoParaAplicarDesconto { get; }
        public decimal PercentualDesconto { get; }
        public bool MostrarComprovanteEntrega { get; }
        public bool FormatoCarne { get; }
        /// <summary>
        /// TipoArquivo is the enum from the using at the top; CodigoExclusivoBanese, the last
        /// argument and property, is a plain string.
        /// </summary>
        public TipoArquivo TipoArquivo { get; }
        public string CodigoExclusivoBanese { get; }
    }
}
