/*
 * Flat record of a fiscal operation used in conversion: id, CFOP and four flags for stock,
 * financial, invoice total and PIS/COFINS credit. SetarOperacaoFiscal sets all of them in one call
 * without checks, and until that call every value is 0 or false.
 */
namespace TalriBex.Framework.Models.Cadastros.OperacoesFiscais
{
    public class OperacaoFiscalConversao
    {
        public int Id { get; private set; }
        public int Cfop { get; private set; }
        public bool MovimentaEstoque { get; private set; }
        public bool MovimentaFinanceiro { get; private set; }
        public bool CompoeTotalDaNota { get; private set; }
        public bool GerarCreditoPisCofins { get; private set; }
        public void SetarOperacaoFiscal(int id, int cfop, bool movimentaEstoque, bool movimentaFinanceiro, bool compoeTotalDaNota, bool gerarCreditoPisCofins)
        {
            Id = id;
            Cfop = cfop;
            MovimentaEstoque = movimentaEstoque;
            MovimentaFinanceiro = movimentaFinanceiro;
            CompoeTotalDaNota = compoeTotalDaNota;
            GerarCreditoPisCofins = gerarCreditoPisCofins;
        }
    }
}
