/*
 * Turns a record of type "2020" into one text line made of a tax code, ten decimal amounts and a
 * collection code. Criar gives an instance with every decimal at zero and both codes null. Each
 * Com method stores one value and returns a copy made by Build, so calls can be chained and each
 * copy carries every value set so far. ObterLinha then passes the fields through Formatos in a
 * fixed order and appends Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2020 : Interfaces.IRegistro
    {
        private Registro2020()
        {

        }

        /// <summary>
        /// The parameters are positional and most are decimals, so their order must match the
        /// argument order in Build exactly; swapping two would silently move one amount into
        /// another field. ValorIpi comes before ValorContabil here, though ObterLinha writes it
        /// after ValorParcelaReduzida.
        /// </summary>
        private Registro2020(string codigoimposto, decimal percentualreducaobasecalculo, decimal basecalculo, decimal aliquota,
            decimal valorimposto, decimal valorisentas, decimal valoroutras, decimal valoripi, decimal valorcontabil,
            string codigorecolhimentoimposto, decimal valornaotributadas, decimal valorparcelareduzida)
        {
            CodigoImposto = codigoimposto;
            PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            ValorImposto = valorimposto;
            ValorIsentas = valorisentas;
            ValorOutras = valoroutras;
            ValorIpi = valoripi;
            ValorContabil = valorcontabil;
            CodigoRecolhimentoImposto = codigorecolhimentoimposto;
            ValorNaoTributadas = valornaotributadas;
            ValorParcelaReduzida = valorparcelareduzida;
        }

        public string Tipo
        {
            get
            {
                return "2020";
            }
        }

        /// <summary>
        /// The setters are protected, so outside this class and its subclasses values change only
        /// through the Com methods.
        /// </summary>
        public string CodigoImposto { get; protected set; }

        public decimal PercentualReducaoBaseCalculo { get; protected set; }

        public decimal BaseCalculo { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal ValorImposto { get; protected set; }

        public decimal ValorIsentas { get; protected set; }

        public decimal ValorOutras { get; protected set; }

        public decimal ValorContabil { get; protected set; }

        public decimal ValorNaoTributadas { get; protected set; }

        public decimal ValorParcelaReduzida { get; protected set; }

        public decimal ValorIpi { get; protected set; }

        public string CodigoRecolhimentoImposto { get; protected set; }

        public static Registro2020 Criar()
        {
            return new Registro2020();
        }

        /// <summary>
        /// Copies all twelve fields into a new instance; a new property must be added both here and
        /// to the constructor, or the copies returned by the Com methods will lose it.
        /// </summary>
        protected Registro2020 Build()
        {
            return new Registro2020(CodigoImposto, PercentualReducaoBaseCalculo, BaseCalculo, Aliquota, ValorImposto, ValorIsentas,
                ValorOutras, ValorIpi, ValorContabil, CodigoRecolhimentoImposto, ValorNaoTributadas, ValorParcelaReduzida);
        }

        /// <summary>
        /// Like every Com method, this sets the value on the instance it is called on before
        /// copying, so that instance keeps the change too and the returned copy is a separate
        /// object.
        /// </summary>
        public Registro2020 ComCodigoImposto(string codigoimposto)
        {
            CodigoImposto = codigoimposto;
            return Build();
        }

        public Registro2020 ComPercentualReducaoBaseCalculo(decimal percentualreducaobasecalculo)
        {
            PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            return Build();
        }

        public Registro2020 ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Registro2020 ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Registro2020 ComValorImposto(decimal valorimposto)
        {
            ValorImposto = valorimposto;
            return Build();
        }

        public Registro2020 ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }

        public Registro2020 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;
            return Build();
        }

        public Registro2020 ComValorIpi(decimal valoripi)
        {
            ValorIpi = valoripi;
            return Build();
        }

        public Registro2020 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }

        public Registro2020 ComCodigoRecolhimentoImposto(string codigorecolhimentoImposto)
        {
            CodigoRecolhimentoImposto = codigorecolhimentoImposto;
            return Build();
        }

        public Registro2020 ComValorNaoTributadas(decimal valornaotributadas)
        {
            ValorNaoTributadas = valornaotributadas;
            return Build();
        }

        public Registro2020 ComValorParcelaReduzida(decimal valorparcelareduzida)
        {
            ValorParcelaReduzida = valorparcelareduzida;
            return Build();
        }

        /// <summary>
        /// Field order in the line comes from the order of these calls, not from the constructor:
        /// type, tax code, then the ten amounts with 2 passed to FormatarNumerico, ValorIpi last
        /// among them, and finally the collection code.
        /// </summary>
        public string ObterLinha()
        {
            var linha = "";
            linha += Formatos.FormatarAlfanumerico(Tipo, 0);
            linha += Formatos.FormatarAlfanumerico(CodigoImposto, 0);
            linha += Formatos.FormatarNumerico(PercentualReducaoBaseCalculo, 2);
            linha += Formatos.FormatarNumerico(BaseCalculo, 2);
            linha += Formatos.FormatarNumerico(Aliquota, 2);
            linha += Formatos.FormatarNumerico(ValorImposto, 2);
            linha += Formatos.FormatarNumerico(ValorIsentas, 2);
            linha += Formatos.FormatarNumerico(ValorOutras, 2);
            linha += Formatos.FormatarNumerico(ValorContabil, 2);
            linha += Formatos.FormatarNumerico(ValorNaoTributadas, 2);
            linha += Formatos.FormatarNumerico(ValorParcelaReduzida, 2);
            linha += Formatos.FormatarNumerico(ValorIpi, 2);
            linha += Formatos.FormatarAlfanumerico(CodigoRecolhimentoImposto, 0);
            linha += Formatos.Delimitador;
            return linha;
        }
    }
}
