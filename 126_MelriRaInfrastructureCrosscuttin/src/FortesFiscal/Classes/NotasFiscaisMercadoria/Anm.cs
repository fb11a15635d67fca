/*
 * Builds and serializes one ANM record: six decimal amounts are set through a fluent builder and
 * emitted as a single text line prefixed by the record type. Criar returns an empty instance. Each
 * Com method writes one value onto the instance it is called on, then returns a fresh copy made by
 * Build. ObterLinha concatenates the type code and the six values in a fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Anm : IRegistro
    {
        public decimal CustoAquisicao { get; protected set; }

        public decimal Agregacao { get; protected set; }

        public decimal BaseCalculo { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal CreditoOrigem { get; protected set; }

        public decimal JaRecolhido { get; protected set; }

        /// <summary>
        /// Used only by Build, to copy every current value into a new instance; the parameterless
        /// constructor below leaves all six amounts at zero.
        /// </summary>
        private Anm(decimal custoaquisicao, decimal agregacao, decimal basecalculo, decimal aliquota, decimal creditoorigem, decimal jarecolhido)
        {
            CustoAquisicao = custoaquisicao;
            Agregacao = agregacao;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            CreditoOrigem = creditoorigem;
            JaRecolhido = jarecolhido;
        }

        private Anm()
        {
        }

        public string Tipo => "ANM";

        /// <summary>
        /// The concatenation order is the record layout: CustoAquisicao, Agregacao, BaseCalculo,
        /// Aliquota, CreditoOrigem, JaRecolhido. Each amount goes through FormatarNumerico with 2
        /// as its second argument, and an amount never set is passed as zero.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarNumerico(CustoAquisicao, 2)}{Formatos.FormatarNumerico(Agregacao, 2)}{Formatos.FormatarNumerico(BaseCalculo, 2)}" +
                $@"{Formatos.FormatarNumerico(Aliquota, 2)}{Formatos.FormatarNumerico(CreditoOrigem, 2)}{Formatos.FormatarNumerico(JaRecolhido, 2)}";
        }

        protected Anm Build()
        {
            return new Anm(CustoAquisicao, Agregacao, BaseCalculo, Aliquota, CreditoOrigem, JaRecolhido);
        }

        public static Anm Criar()
        {
            return new Anm();
        }

        /// <summary>
        /// Sets the value on this instance and returns a separate copy. In
        /// Criar().ComCustoAquisicao(10).ComAliquota(2), the first object keeps only the cost while
        /// the final copy holds both, so keep the last returned object.
        /// </summary>
        public Anm ComCustoAquisicao(decimal custoaquisicao)
        {
            CustoAquisicao = custoaquisicao;
            return Build();
        }

        public Anm ComAgregacao(decimal agregacao)
        {
            Agregacao = agregacao;
            return Build();
        }

        public Anm ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Anm ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Anm ComCreditoOrigem(decimal creditoorigem)
        {
            CreditoOrigem = creditoorigem;
            return Build();
        }

        public Anm ComJaRecolhido(decimal jarecolhido)
        {
            JaRecolhido = jarecolhido;
            return Build();
        }
    }
}
