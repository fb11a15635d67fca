/*
 * Builds one line of record type 1020, which carries a tax code, a collection code and eleven
 * decimal amounts. Criar returns an instance with every decimal at zero and both codes null. Each
 * Com method stores one value on the current instance, then Build copies all thirteen values into
 * a new instance, so calls can be chained in any order. ObterLinha reads the properties in a fixed
 * order and concatenates them through Formatos, ending with Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1020 : IRegistro
    {
        public string Tipo { get { return "1020"; } }

        /// <summary>
        /// Setters are protected, so outside code can change values only through the Com methods,
        /// and each of those also produces a copy.
        /// </summary>
        public string CodigoImposto { get; protected set; }
        public decimal PercentualReducaoBaseCalculo { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public decimal ValorImposto { get; protected set; }
        public decimal ValorIsentas { get; protected set; }
        public decimal ValorOutras { get; protected set; }
        public decimal ValorIpi { get; protected set; }
        public decimal ValorSubstituicaoTributaria { get; protected set; }
        public decimal ValorContabil { get; protected set; }
        public string CodigoRecolhimentoImposto { get; protected set; }
        public decimal ValorNaoTributadas { get; protected set; }
        public decimal ValorParcelaReduzida { get; protected set; }

        /// <summary>
        /// Private constructors force creation through Criar; this one leaves the eleven decimals
        /// at 0 and both strings null.
        /// </summary>
        private Registro1020() { }
        /// <summary>
        /// Parameters are positional, and Build must pass them in exactly this order.
        /// </summary>
        private Registro1020(string codigoimposto,
                             decimal percentualreducaobasecalculo,
                             decimal basecalculo,
                             decimal aliquota,
                             decimal valorimposto,
                             decimal valorisentas,
                             decimal valoroutras,
                             decimal valoripi,
                             decimal valorsubstituicaotributaria,
                             decimal valorcontabil,
                             string codigorecolhimentoimposto,
                             decimal valornaotributadas,
                             decimal valorparcelareduzida)
        {
            CodigoImposto = codigoimposto;
            PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            ValorImposto = valorimposto;
            ValorIsentas = valorisentas;
            ValorOutras = valoroutras;
            ValorIpi = valoripi;
            ValorSubstituicaoTributaria = valorsubstituicaotributaria;
            ValorContabil = valorcontabil;
            CodigoRecolhimentoImposto = codigorecolhimentoimposto;
            ValorNaoTributadas = valornaotributadas;
            ValorParcelaReduzida = valorparcelareduzida;
        }
        public static Registro1020 Criar() => new Registro1020();

        /// <summary>
        /// Copies every property into a new instance. Eleven arguments are decimals and two are
        /// strings, so swapping two of the same type still compiles but puts a value in the wrong
        /// field; keep this list aligned with the constructor.
        /// </summary>
        protected Registro1020 Build() => new Registro1020(CodigoImposto, 
                                                            PercentualReducaoBaseCalculo, 
                                                            BaseCalculo, 
                                                            Aliquota, 
                                                            ValorImposto, 
                                                            ValorIsentas, 
                                                            ValorOutras, 
                                                            ValorIpi, 
                                                            ValorSubstituicaoTributaria, 
                                                            ValorContabil, 
                                                            CodigoRecolhimentoImposto, 
                                                            ValorNaoTributadas, 
                                                            ValorParcelaReduzida);
        /// <summary>
        /// Like every Com method here, it changes this instance first and returns Build's copy, so
        /// the caller's original object also ends up with the new code. Chaining
        /// Criar().ComCodigoImposto(...).ComAliquota(...) gives a final copy holding both values.
        /// </summary>
        public Registro1020 ComCodigoImposto(string codigoimposto)
        {
            CodigoImposto = codigoimposto;
            return Build();
        }
        public Registro1020 ComPercentualReducaoBaseCalculo(decimal percentualreducaobasecalculo)
        {
            PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            return Build();
        }
        public Registro1020 ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }
        public Registro1020 ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }
        public Registro1020 ComValorImposto(decimal valorimposto)
        {
            ValorImposto = valorimposto;
            return Build();
        }
        public Registro1020 ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }
        public Registro1020 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;
            return Build();
        }
        public Registro1020 ComValorIpi(decimal valoripi)
        {
            ValorIpi = valoripi;
            return Build();
        }
        public Registro1020 ComValorSubstituicaoTributaria(decimal valorsubstituicaotributaria)
        {
            ValorSubstituicaoTributaria = valorsubstituicaotributaria;
            return Build();
        }
        public Registro1020 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }
        /// <summary>
        /// Sets the second text field, which ObterLinha writes between ValorContabil and
        /// ValorNaoTributadas.
        /// </summary>
        public Registro1020 ComCodigoRecolhimentoImposto(string codigorecolhimentoImposto)
        {
            CodigoRecolhimentoImposto = codigorecolhimentoImposto;
            return Build();
        }
        public Registro1020 ComValorNaoTributadas(decimal valornaotributadas)
        {
            ValorNaoTributadas = valornaotributadas;
            return Build();
        }
        public Registro1020 ComValorParcelaReduzida(decimal valorparcelareduzida)
        {
            ValorParcelaReduzida = valorparcelareduzida;
            return Build();
        }
        /// <summary>
        /// Produces the line without checking any value, so a record never given a code still
        /// passes null for it to Formatos.
        /// </summary>
        public string ObterLinha()
        {
            // The concatenation order is the field layout of the line: type, tax code, nine
            // decimals, the collection code, then two more decimals. Every decimal goes through
            // FormatarNumerico with 2 and the three text parts through FormatarAlfanumerico with
            // 0, so moving a term shifts every later field.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
                   Formatos.FormatarAlfanumerico(CodigoImposto, 0) + 
                   Formatos.FormatarNumerico(PercentualReducaoBaseCalculo, 2) +
                   Formatos.FormatarNumerico(BaseCalculo, 2) +
                   Formatos.FormatarNumerico(Aliquota, 2) +
                   Formatos.FormatarNumerico(ValorImposto, 2) +
                   Formatos.FormatarNumerico(ValorIsentas, 2) +
                   Formatos.FormatarNumerico(ValorOutras, 2) +
                   Formatos.FormatarNumerico(ValorIpi, 2) +
                   Formatos.FormatarNumerico(ValorSubstituicaoTributaria, 2) +
                   Formatos.FormatarNumerico(ValorContabil, 2) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoImposto, 0) +
                   Formatos.FormatarNumerico(ValorNaoTributadas, 2) +
                   Formatos.FormatarNumerico(ValorParcelaReduzida, 2) +
                   Formatos.Delimitador;
        }
    }
}
