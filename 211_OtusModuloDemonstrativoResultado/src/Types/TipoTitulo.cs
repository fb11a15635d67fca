/*
 * Fifteen title kinds, each carrying a display label through Descricao, with implicit values 0 to
 * 14 in declaration order.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.DemonstrativoResultado.Types
{
    public enum TipoTitulo
    {
        [Descricao("Custo das mercadorias")]Custo,
        [Descricao("Lucro bruto")]Lucro,
        [Descricao("Venda total")]VendaTotal,
        [Descricao("Percentual de lucro")]PercentualLucro,
        /// <summary>
        /// This label and the next five are upper-case, and some start with one to three asterisks.
        /// </summary>
        [Descricao("* FLUXO DE CAIXA")]FluxoCaixa,
        [Descricao("** RESULTADO OPERACIONAL")]ResultadoOperacional,
        [Descricao("CONTAS A RECEBER (EM ABERTO)")]ContaReceberAberto,
        [Descricao("CONTAS A PAGAR (EM ABERTO)")]ContaPagarAberto,
        [Descricao("TOTAL ESTOQUE")]TotalEstoque,
        [Descricao("*** TOTAL DE DISPONIBILIDADE")]TotalDisponibilidade,
        /// <summary>
        /// Values are implicit, so inserting a member above shifts every later value; for example,
        /// Neutras is currently 10.
        /// </summary>
        [Descricao("Neutras")]Neutras,
        [Descricao("Receitas")] Receitas,
        [Descricao("Despesas")] Despesas,
        [Descricao("Saldo")] Saldo,
        [Descricao("Devolução")] Devolucao
    }
}
