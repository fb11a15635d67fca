/*
 * Holds one item line for a movement report, from Numero and Codigo through Quantidade,
 * ValorUnitario, Desconto, Acrescimo and ValorTotal. Strings start empty and numbers start at zero
 * after Criar(). Each Com method sets one value on the current instance and returns a copy built
 * from all ten values. Nothing is computed here: ValorTotal is whatever ComValorTotal received,
 * not Quantidade times ValorUnitario adjusted by Desconto and Acrescimo, so callers must supply a
 * consistent total.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
    public class ItemMovimentacaoReport
    {
        /// <summary>
        /// Zero until ComNumero is called, and nothing here checks that item numbers are unique or
        /// sequential.
        /// </summary>
        public int Numero { get; protected set; }

        public string Codigo { get; protected set; } = string.Empty;

        public string Descricao { get; protected set; } = string.Empty;

        public string NcmNbsCodigo { get; protected set; } = string.Empty;

        /// <summary>
        /// A decimal, so fractional quantities such as 1.5 are kept exactly.
        /// </summary>
        public decimal Quantidade { get; protected set; }

        public string UnidadeMedidaSigla { get; protected set; } = string.Empty;

        public decimal ValorUnitario { get; protected set; }

        public decimal Desconto { get; protected set; }

        public decimal Acrescimo { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        private ItemMovimentacaoReport()
        {

        }

        private ItemMovimentacaoReport(int numero, string codigo, string descricao, string ncmnbscodigo, decimal quantidade, string unidademedidasigla, decimal valorunitario, decimal desconto, decimal acrescimo, decimal valortotal)
        {
            Numero = numero;
            Codigo = codigo;
            Descricao = descricao;
            NcmNbsCodigo = ncmnbscodigo;
            Quantidade = quantidade;
            UnidadeMedidaSigla = unidademedidasigla;
            ValorUnitario = valorunitario;
            Desconto = desconto;
            Acrescimo = acrescimo;
            ValorTotal = valortotal;
        }

        /// <summary>
        /// The private constructor takes its ten values in a fixed order mixing strings and
        /// decimals. Build must pass them in that same order, because a mismatch such as Desconto
        /// and Acrescimo trading places still compiles and fills the wrong properties.
        /// </summary>
        protected ItemMovimentacaoReport Build()
            => new ItemMovimentacaoReport(Numero, Codigo, Descricao, NcmNbsCodigo, Quantidade, UnidadeMedidaSigla, ValorUnitario, Desconto, Acrescimo, ValorTotal);

        public static ItemMovimentacaoReport Criar()
            => new ItemMovimentacaoReport();

        public ItemMovimentacaoReport ComNumero(int numero)
        {
            Numero = numero;
            return Build();
        }
        public ItemMovimentacaoReport ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }
        public ItemMovimentacaoReport ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }
        public ItemMovimentacaoReport ComNcmNbsCodigo(string ncmnbscodigo)
        {
            NcmNbsCodigo = ncmnbscodigo;
            return Build();
        }
        public ItemMovimentacaoReport ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }
        public ItemMovimentacaoReport ComUnidadeMedidaSigla(string unidademedidasigla)
        {
            UnidadeMedidaSigla = unidademedidasigla;
            return Build();
        }
        public ItemMovimentacaoReport ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }
        public ItemMovimentacaoReport ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }
        public ItemMovimentacaoReport ComAcrescimo(decimal acrescimo)
        {
            Acrescimo = acrescimo;
            return Build();
        }
        public ItemMovimentacaoReport ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }
    }
}
