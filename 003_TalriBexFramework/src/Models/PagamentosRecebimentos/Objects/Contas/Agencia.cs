using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects.Contas
{
    /// <summary>
    /// Bank-slip settings of an account: agency, account and assignor numbers, interest and fine
    /// rules, instructions and the remittance files. The acceptance, file layout, file purpose and
    /// solution come as the names of their enum members.
    /// </summary>
    public class Agencia
    {
        protected Agencia()
        {
        }

        public Agencia(string numeroAgencia, string digitoAgencia, string numeroConta, string digitoConta,
            string codigoCedente, string digitoCodigoCedente, string operacao, string convenio, string contrato,
            int diasParaIniciarCobrancaDeJuro, decimal percentualJuroMensal, int diasParaIniciarCobrancaMulta,
            decimal percentualMulta, string localPagamento, string aceite, string layoutArquivoRemessaRetorno, string finalidadeArquivoRemesseRetorno,
            string outrasIntrucoes, int primeiraInstrucao, int diasPrimeiraInstrucao, int segundaInstrucao,
            int diasSegundaInstrucao, int tipoEmissao, int tipoDistribuicao, int tipoCobranca, int formaCadastramento,
            int especieTitulo, int carteira, string solucao, int codigoBanco, long sequenciaNossoNumero, int sequenciaArquivoRemessa,
            string diretorioArquivoRemessa, string diretorioArquivoRetorno)
        {
            NumeroAgencia = numeroAgencia;
            DigitoAgencia = digitoAgencia;
            NumeroConta = numeroConta;
            DigitoConta = digitoConta;
            CodigoCedente = codigoCedente;
            DigitoCodigoCedente = digitoCodigoCedente;
            Operacao = operacao;
            Convenio = convenio;
            Contrato = contrato;
            DiasParaIniciarCobrancaDeJuro = diasParaIniciarCobrancaDeJuro;
            PercentualJuroMensal = percentualJuroMensal;
            DiasParaIniciarCobrancaMulta = diasParaIniciarCobrancaMulta;
            PercentualMulta = percentualMulta;
            LocalPagamento = localPagamento;
            Aceite = aceite.StringToEnum<TipoAceite>();
            LayoutArquivoRemessaRetorno = layoutArquivoRemessaRetorno.StringToEnum<TipoLayoutArquivoRemessaRetorno>();
            FinalidadeArquivoRemesseRetorno = finalidadeArquivoRemesseRetorno.StringToEnum<TipoFinalidadeArquivoRemesseRetorno>();
            OutrasInstrucoes = outrasIntrucoes;
            PrimeiraInstrucao = primeiraInstrucao;
            DiasPrimeiraInstrucao = diasPrimeiraInstrucao;
            SegundaInstrucao = segundaInstrucao;
            DiasSegundaInstrucao = diasSegundaInstrucao;
            TipoEmissao = tipoEmissao;
            TipoDistribuicao = tipoDistribuicao;
            TipoCobranca = tipoCobranca;
            FormaCadastramento = formaCadastramento;
            EspecieTitulo = especieTitulo;
            Carteira = carteira;
            Solucao = solucao.StringToEnum<TipoSolucao>();
            CodigoBanco = codigoBanco;
            SequenciaNossoNumero = sequenciaNossoNumero;
            SequenciaArquivoRemessa = sequenciaArquivoRemessa;
            DiretorioArquivoRemessa = diretorioArquivoRemessa;
            DiretorioArquivoRetorno = diretorioArquivoRetorno;
        }

        public string NumeroAgencia { get; private set; }
        public string DigitoAgencia { get; private set; }
        public string NumeroConta { get; private set; }
        public string DigitoConta { get; private set; }
        public string CodigoCedente { get; private set; }
        public string DigitoCodigoCedente { get; private set; }
        public string Operacao { get; private set; }
        public string Convenio { get; private set; }
        public string Contrato { get; private set; }
        public int DiasParaIniciarCobrancaDeJuro { get; private set; }
        public decimal PercentualJuroMensal { get; private set; }
        public int DiasParaIniciarCobrancaMulta { get; private set; }
        public decimal PercentualMulta { get; private set; }
        public string LocalPagamento { get; private set; }
        public TipoAceite Aceite { get; private set; }
        public TipoLayoutArquivoRemessaRetorno LayoutArquivoRemessaRetorno { get; private set; }
        public TipoFinalidadeArquivoRemesseRetorno FinalidadeArquivoRemesseRetorno { get; private set; }
        public string OutrasInstrucoes { get; private set; }
        public int PrimeiraInstrucao { get; private set; }
        public int DiasPrimeiraInstrucao { get; private set; }
        public int SegundaInstrucao { get; private set; }
        public int DiasSegundaInstrucao { get; private set; }
        public int TipoEmissao { get; private set; }
        public int TipoDistribuicao { get; private set; }
        public int TipoCobranca { get; private set; }
        public int FormaCadastramento { get; private set; }
        public int EspecieTitulo { get; private set; }
        public int Carteira { get; private set; }
        public TipoSolucao Solucao { get; private set; }
        public int CodigoBanco { get; private set; }
        public long SequenciaNossoNumero { get; private set; }
        public int SequenciaArquivoRemessa { get; private set; }
        public string DiretorioArquivoRemessa { get; private set; }
        public string DiretorioArquivoRetorno { get; private set; }
    }

    /// <summary>
    /// An account that issues no bank slips: every setting at its default.
    /// </summary>
    public class AgenciaNull : Agencia
    {
    }
}
