/*
 * Holds one bank slip as an immutable IBoletoProxy: the constructor stores each argument in a
 * get-only property of the same name, with no checks, so nulls, empty strings and zero amounts
 * pass through unchanged.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    public class BoletoProxy : IBoletoProxy
    {
        /// <summary>
        /// Arguments are positional and follow the property order; four DateTimes, three decimals
        /// and two bools sit side by side, so swapping two of them still compiles and quietly
        /// mixes, say, the due date with the issue date.
        /// </summary>
        public BoletoProxy(IPessoaBoletoProxy cedente, IPessoaBoletoProxy sacado, IContaBoletoProxy contaBoleto, System.DateTime dataEfetivacao, System.DateTime dataEmissao, System.DateTime dataVencimento, System.DateTime dataProcessamento, string identificacaoTituloNaEmpresa, decimal valor, decimal valorJurosMora, decimal valorMulta, string documento, int ordem, string nossoNumero, bool solicitacaoDeBaixa, bool alteracaoVencimento)
        {
            Cedente = cedente;
            Sacado = sacado;
            ContaBoleto = contaBoleto;
            DataEfetivacao = dataEfetivacao;
            DataEmissao = dataEmissao;
            DataVencimento = dataVencimento;
            DataProcessamento = dataProcessamento;
            IdentificacaoTituloNaEmpresa = identificacaoTituloNaEmpresa;
            Valor = valor;
            ValorJurosMora = valorJurosMora;
            ValorMulta = valorMulta;
            Documento = documento;
            Ordem = ordem;
            NossoNumero = nossoNumero;
            SolicitacaoDeBaixa = solicitacaoDeBaixa;
            AlteracaoVencimento = alteracaoVencimento;
        }

        /// <summary>
        /// Cedente and Sacado share the IPessoaBoletoProxy type, so nothing here stops one object
        /// being passed for both parties.
        /// </summary>
        public IPessoaBoletoProxy Cedente { get; }
        public IPessoaBoletoProxy Sacado { get; }
        public IContaBoletoProxy ContaBoleto { get; }
        public System.DateTime DataEfetivacao { get; }
        public System.DateTime DataEmissao { get; }
        public System.DateTime DataVencimento { get; }
        public System.DateTime DataProcessamento { get; }
        public string IdentificacaoTituloNaEmpresa { get; }
        /// <summary>
        /// Valor, ValorJurosMora and ValorMulta are kept exactly as passed; no total, interest or
        /// fine is computed from them here.
        /// </summary>
        public decimal Valor { get; }
        public decimal ValorJurosMora { get; }
        public decimal ValorMulta { get; }
        public string Documento { get; }
        public int Ordem { get; }
        public string NossoNumero { get; }
        public bool SolicitacaoDeBaixa { get; }
        public bool AlteracaoVencimento { get; }
    }
}
