/*
 * Builds one PRC line holding a state, a municipality and three amounts (value, ICMS base and
 * ICMS). Values are set through a Criar/Com chain, where each call stores on the current instance
 * and returns a copy from Build. ObterLinha emits the PRC tag followed by the five fields in
 * order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    public class Prc : IRegistro
    {
        private Prc() { }

        private Prc(
            string uf,
            string municipio,
            decimal valor,
            decimal basecalculoicms,
            decimal icms
            )
        {
            this.Uf = uf;
            this.Municipio = municipio;
            this.Valor = valor;
            this.BaseCalculoIcms = basecalculoicms;
            this.Icms = icms;
        }

        public string Tipo => "PRC";
        public string Uf { get; protected set; }
        public string Municipio { get; protected set; }
        public decimal Valor { get; protected set; }
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal Icms { get; protected set; }

        /// <summary>
        /// Uf and Municipio go through FormatarAlfanumerico with 2 and 5, and the three amounts go
        /// through FormatarNumerico(2).
        /// </summary>
        public string ObterLinha()
        {
            var retorno =
                Tipo +
                Uf.FormatarAlfanumerico(2) +
                Municipio.FormatarAlfanumerico(5) +
                Valor.FormatarNumerico(2) +
                BaseCalculoIcms.FormatarNumerico(2) +
                Icms.FormatarNumerico(2)
            ;

            return retorno;
        }

        /// <summary>
        /// Copies the five stored values into a new instance.
        /// </summary>
        protected Prc Build()
        {
            return new Prc(
                this.Uf,
                this.Municipio,
                this.Valor,
                this.BaseCalculoIcms,
                this.Icms
            );
        }

        public static Prc Criar() => new Prc();

        public Prc ComUf(string uf)
        {
            this.Uf = uf;
            return this.Build();
        }

        /// <summary>
        /// The only setter that transforms its input. The integer becomes text and passes through
        /// CopiarTexto with 2, 5 and true before being stored, so Municipio holds that result
        /// rather than the number as given.
        /// </summary>
        public Prc ComMunicipio(int municipio)
        {
            var municipioStr = municipio.ToString().CopiarTexto(2, 5, true);
            this.Municipio = municipioStr;
            return this.Build();
        }

        public Prc ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }

        public Prc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            this.BaseCalculoIcms = basecalculoicms;
            return this.Build();
        }

        public Prc ComIcms(decimal icms)
        {
            this.Icms = icms;
            return this.Build();
        }
    }
}
