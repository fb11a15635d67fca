/*
 * Builds one PCF line: a simpler item record with product, quantity, unit, total, tax code,
 * calculation base and rate. Criar starts an empty instance, and each Com method stores one value
 * and returns a copy made by Build. ObterLinha joins the seven fields after the PCF tag in a fixed
 * order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    /// <summary>
    /// Unlike Pcc, the tax code here is plain text given by the caller and emitted as is, and no
    /// field is gated by any flag.
    /// </summary>
    public class Pcf : IRegistro
    {
        private Pcf() { }

        private Pcf(
            int produto,
            decimal quantidade,
            string unidademedida,
            decimal valortotal,
            string tributacao,
            decimal basecalculo,
            decimal aliquota
            )
        {
            this.Produto = produto;
            this.Quantidade = quantidade;
            this.UnidadeMedida = unidademedida;
            this.ValorTotal = valortotal;
            this.Tributacao = tributacao;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
        }

        public string Tipo => "PCF";
        public int Produto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        /// <summary>
        /// Passed unchanged from ComTributacao and output through FormatarAlfanumerico(1).
        /// </summary>
        public string Tributacao { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Fields are joined with no separator, so the order here fixes each field's position in
        /// the line.
        /// </summary>
        public string ObterLinha()
        {
            var retorno =
                Tipo +
                Produto.FormatarInteiro() +
                Quantidade.FormatarNumerico(2) +
                UnidadeMedida.FormatarAlfanumerico(6) +
                ValorTotal.FormatarNumerico(2) +
                Tributacao.FormatarAlfanumerico(1) +
                BaseCalculo.FormatarNumerico(2) +
                Aliquota.FormatarNumerico(2)
            ;

            return retorno;
        }

        /// <summary>
        /// Copies the seven stored values into a new instance; the argument order must match the
        /// private constructor.
        /// </summary>
        protected Pcf Build()
        {
            return new Pcf(
                this.Produto,
                this.Quantidade,
                this.UnidadeMedida,
                this.ValorTotal,
                this.Tributacao,
                this.BaseCalculo,
                this.Aliquota
            );
        }

        public static Pcf Criar() => new Pcf();

        /// <summary>
        /// As in every Com method, this instance is changed too, and the chain goes on with the
        /// returned copy.
        /// </summary>
        public Pcf ComProduto(int produto)
        {
            this.Produto = produto;
            return this.Build();
        }

        public Pcf ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this.Build();
        }

        public Pcf ComUnidadeMedida(string unidademedida)
        {
            this.UnidadeMedida = unidademedida;
            return this.Build();
        }

        public Pcf ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return this.Build();
        }

        public Pcf ComTributacao(string tributacao)
        {
            this.Tributacao = tributacao;
            return this.Build();
        }

        public Pcf ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }

        public Pcf ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }
    }
}
