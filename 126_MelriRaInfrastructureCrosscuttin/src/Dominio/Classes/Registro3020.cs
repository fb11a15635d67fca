/*
 * Represents the record whose line begins with 3020: a tax code, seven decimal amounts and a
 * collection code. It is assembled with Criar followed by chained Com calls, each of which sets
 * one value on the current instance and returns a new copy from Build. ObterLinha writes the
 * fields in declaration order between the type code and the delimiter, passing 2 to
 * FormatarNumerico for every decimal. Nothing here checks or computes values, so the base, rate
 * and tax amount are written exactly as supplied.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro3020 : IRegistro
    {
        #region [ CONSTRUTORES ]

        private Registro3020()
        {
        }

        /// <summary>
        /// Called only from Build. Parameter order must match Build's argument list, because seven
        /// parameters are decimal and swapping two of them would compile without error.
        /// </summary>
        private Registro3020(
            string codigoimposto,
            decimal percentualreducaobasecalculo,
            decimal basecalculo,
            decimal aliquota,
            decimal valorimposto,
            decimal valorisentas,
            decimal valoroutras,
            decimal valorcontabil,
            string codigorecolhimentoimposto)
        {
            this.CodigoImposto = codigoimposto;
            this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
            this.ValorImposto = valorimposto;
            this.ValorIsentas = valorisentas;
            this.ValorOutras = valoroutras;
            this.ValorContabil = valorcontabil;
            this.CodigoRecolhimentoImposto = codigorecolhimentoimposto;
        }

        #endregion [ CONSTRUTORES ]

        #region [ PROPRIEDADES ]

        public string Tipo
        {
            get { return "3020"; }
        }

        /// <summary>
        /// CodigoImposto and CodigoRecolhimentoImposto are the only strings, and they stay null
        /// until their Com methods are called.
        /// </summary>
        public string CodigoImposto { get; protected set; }

        /// <summary>
        /// Every amount defaults to 0 when its Com method is never called, and ObterLinha still
        /// writes it.
        /// </summary>
        public decimal PercentualReducaoBaseCalculo { get; protected set; }

        public decimal BaseCalculo { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal ValorImposto { get; protected set; }

        public decimal ValorIsentas { get; protected set; }

        public decimal ValorOutras { get; protected set; }

        public decimal ValorContabil { get; protected set; }

        public string CodigoRecolhimentoImposto { get; protected set; }

        #endregion [ PROPRIEDADES ]

        #region [ MÉTODOS ]

        public static Registro3020 Criar()
        {
            return new Registro3020();
        }

        /// <summary>
        /// Copies the nine current values into a new instance, which becomes the return value of
        /// each Com call.
        /// </summary>
        protected Registro3020 Build()
        {
            return new Registro3020(
                this.CodigoImposto,
                this.PercentualReducaoBaseCalculo,
                this.BaseCalculo,
                this.Aliquota,
                this.ValorImposto,
                this.ValorIsentas,
                this.ValorOutras,
                this.ValorContabil,
                this.CodigoRecolhimentoImposto
            );
        }

        /// <summary>
        /// Like every Com method here, it assigns to this instance before calling Build, so the
        /// original object also carries the change.
        /// </summary>
        public Registro3020 ComCodigoImposto(string codigoimposto)
        {
            this.CodigoImposto = codigoimposto;
            return Build();
        }

        public Registro3020 ComPercentualReducaoBaseCalculo(decimal percentualreducaobasecalculo)
        {
            this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            return Build();
        }

        public Registro3020 ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return Build();
        }

        public Registro3020 ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return Build();
        }

        public Registro3020 ComValorImposto(decimal valorimposto)
        {
            this.ValorImposto = valorimposto;
            return Build();
        }

        public Registro3020 ComValorIsentas(decimal valorisentas)
        {
            this.ValorIsentas = valorisentas;
            return Build();
        }

        public Registro3020 ComValorOutras(decimal valoroutras)
        {
            this.ValorOutras = valoroutras;
            return Build();
        }

        public Registro3020 ComValorContabil(decimal valorcontabil)
        {
            this.ValorContabil = valorcontabil;
            return Build();
        }

        /// <summary>
        /// Sets the last value in the line, written just before the delimiter.
        /// </summary>
        public Registro3020 ComCodigoRecolhimentoImposto(string codigorecolhimentoImposto)
        {
            this.CodigoRecolhimentoImposto = codigorecolhimentoImposto;
            return Build();
        }

        /// <summary>
        /// The order of terms fixes field positions: type, tax code, reduction percentage, base,
        /// rate, tax, exempt, other, accounting value, collection code. A new field needs a term at
        /// its position here, plus a constructor parameter, a Build argument and a Com method.
        /// </summary>
        public string ObterLinha()
        {
            return (
                this.Tipo.FormatarAlfanumerico() +
                this.CodigoImposto.FormatarAlfanumerico() +
                this.PercentualReducaoBaseCalculo.FormatarNumerico(2) +
                this.BaseCalculo.FormatarNumerico(2) +
                this.Aliquota.FormatarNumerico(2) +
                this.ValorImposto.FormatarNumerico(2) +
                this.ValorIsentas.FormatarNumerico(2) +
                this.ValorOutras.FormatarNumerico(2) +
                this.ValorContabil.FormatarNumerico(2) +
                this.CodigoRecolhimentoImposto.FormatarAlfanumerico() +
                Formatos.Delimitador
            );
        }

        #endregion [ MÉTODOS ]
    }
}
