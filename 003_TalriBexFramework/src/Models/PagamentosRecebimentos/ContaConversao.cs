/*
 * Describes a bank account and, when the account issues boletos, its agency settings. SetarConta
 * must run before SetarAgencia, because SetarAgencia reads EmiteBoleto and does nothing while it
 * is false, which is also its default. Agencia therefore stays an AgenciaNull for accounts that do
 * not emit boletos, or when SetarAgencia is called first.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects.Contas;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class ContaConversao
    {
        public void SetarConta(int id, bool ativo, string descricao, bool emiteBoleto)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
            EmiteBoleto = emiteBoleto;
        }

        public void SetarAgencia(string numeroAgencia, string digitoAgencia, string numeroConta, string digitoConta,
            string codigoCedente, string digitoCodigoCedente, string operacao, string convenio, string contrato,
            int diasParaIniciarCobrancaDeJuro, decimal percentualJuroMensal, int diasParaIniciarCobrancaMulta,
            decimal percentualMulta, string localPagamento, string aceite, string layoutArquivoRemessaRetorno, string finalidadeArquivoRemesseRetorno,
            string outrasIntrucoes, int primeiraInstrucao, int diasPrimeiraInstrucao, int segundaInstrucao,
            int diasSegundaInstrucao, int tipoEmissao, int tipoDistribuicao, int tipoCobranca, int formaCadastramento,
            int especieTitulo, int carteira, string solucao, int codigoBanco, long sequenciaNossoNumero, int sequenciaArquivoRemessa,
            string diretorioArquivoRemessa, string diretorioArquivoRetorno)
        {
            // Example: calling SetarConta(5, true, "Caixa", false) and then SetarAgencia(...)
            // leaves Agencia as AgenciaNull. With emiteBoleto true, the same call builds a real
            // Agencia.
            if (!EmiteBoleto)
                return;

            // All thirty-four arguments are forwarded to Agencia in the order received, with no
            // checks here.
            Agencia = new Agencia(numeroAgencia, digitoAgencia, numeroConta, digitoConta, codigoCedente,
                digitoCodigoCedente, operacao, convenio, contrato, diasParaIniciarCobrancaDeJuro, percentualJuroMensal,
                diasParaIniciarCobrancaMulta, percentualMulta, localPagamento, aceite, layoutArquivoRemessaRetorno, finalidadeArquivoRemesseRetorno,
                outrasIntrucoes, primeiraInstrucao, diasPrimeiraInstrucao, segundaInstrucao, diasSegundaInstrucao,
                tipoEmissao, tipoDistribuicao, tipoCobranca, formaCadastramento, especieTitulo, carteira, solucao,
                codigoBanco, sequenciaNossoNumero, sequenciaArquivoRemessa, diretorioArquivoRemessa, diretorioArquivoRetorno);
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public bool EmiteBoleto { get; private set; }
        /// <summary>
        /// The null-object default means Agencia is never null, even before SetarAgencia runs or
        /// when it returns early.
        /// </summary>
        public Agencia Agencia { get; private set; } = new AgenciaNull();
    }
}
