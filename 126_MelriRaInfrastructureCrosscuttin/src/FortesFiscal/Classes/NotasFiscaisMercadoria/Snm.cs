/*
 * Builds the SNM record of a goods invoice and writes it as one line through ObterLinha. The
 * record holds a substitution-type code derived from a stored modality code, aggregation, base,
 * rate and origin-credit amounts, and a flag. Criar gives an empty record. Each Com call sets a
 * value on the current instance and returns a copy from Build. Two slots, CustoAquisicao and
 * JaRecolhido, are fixed and have no setter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Snm : Interfaces.IRegistro
    {
        /// <summary>
        /// Raw modality code; it is exposed only through TipoSubstituicao, which converts it when
        /// read.
        /// </summary>
        private int _codigoModalidadeBaseCalculoSt;

        /// <summary>
        /// Called only by Build, which passes the values in this parameter order.
        /// </summary>
        private Snm(
            int codigoModalidadeBaseCalculoSt,
            decimal agregacao,
            decimal basecalculo,
            decimal aliquota,
            decimal creditoorigem,
            bool calculafecopdecreto29560de08)
        {
            this._codigoModalidadeBaseCalculoSt = codigoModalidadeBaseCalculoSt;
            this.Agregacao = agregacao;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
            this.CreditoOrigem = creditoorigem;
            this.CalculaFecopDecreto29560De08 = calculafecopdecreto29560de08;
        }

        private Snm() { }

        public string Tipo
        {
            get
            {
                return "SNM";
            }
        }

        /// <summary>
        /// Computed on each read by HelperTributacoes.ObterTipoSubstituicao from the stored code,
        /// so it follows the latest ComCodigoModalidadeBaseCalculoSt applied to this instance.
        /// </summary>
        public string TipoSubstituicao
        {
            get
            {
                return HelperTributacoes.ObterTipoSubstituicao(this._codigoModalidadeBaseCalculoSt);
            }
        }

        /// <summary>
        /// Returns string.Empty on every read and has no setter, so the builder cannot fill this
        /// slot of the line; JaRecolhido works the same way.
        /// </summary>
        public string CustoAquisicao
        {
            get
            {
                return string.Empty;
            }
        }

        public decimal Agregacao { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public decimal CreditoOrigem { get; protected set; }

        public string JaRecolhido
        {
            get
            {
                return string.Empty;
            }
        }

        public bool CalculaFecopDecreto29560De08 { get; protected set; }

        /// <summary>
        /// Eight formatted fields follow the SNM tag, concatenated with no separator added here.
        /// The two fixed empty fields sit second and seventh, and FormatarBoleano renders the flag
        /// last.
        /// </summary>
        public string ObterLinha()
        {
            string linhaMontado = this.Tipo +
                Formatos.FormatarAlfanumerico(this.TipoSubstituicao, 1) +
                Formatos.FormatarAlfanumerico(this.CustoAquisicao, 15) +
                Formatos.FormatarNumerico(this.Agregacao, 2) +
                Formatos.FormatarNumerico(this.BaseCalculo, 2) +
                Formatos.FormatarNumerico(this.Aliquota, 2) +
                Formatos.FormatarNumerico(this.CreditoOrigem, 2) +
                Formatos.FormatarAlfanumerico(this.JaRecolhido, 15) +
                Formatos.FormatarBoleano(this.CalculaFecopDecreto29560De08);

            return linhaMontado;
        }

        /// <summary>
        /// Copies the private modality code along with the public values; a new field must be added
        /// here and to the constructor, or the next Com call drops it.
        /// </summary>
        protected Snm Build()
        {
            return new Snm(
                this._codigoModalidadeBaseCalculoSt,
                this.Agregacao,
                this.BaseCalculo,
                this.Aliquota,
                this.CreditoOrigem,
                this.CalculaFecopDecreto29560De08);
        }

        public static Snm Criar()
        {
            return new Snm();
        }

        /// <summary>
        /// As with every Com method, the receiver keeps the new code too, so an object reused after
        /// this call reports the changed TipoSubstituicao.
        /// </summary>
        public Snm ComCodigoModalidadeBaseCalculoSt(int codigoModalidadeBaseCalculoSt)
        {
            this._codigoModalidadeBaseCalculoSt = codigoModalidadeBaseCalculoSt;

            return this.Build();
        }

        public Snm ComAgregacao(decimal agregacao)
        {
            this.Agregacao = agregacao;

            return this.Build();
        }

        public Snm ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;

            return this.Build();
        }

        public Snm ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;

            return this.Build();
        }

        public Snm ComCreditoOrigem(decimal creditoorigem)
        {
            this.CreditoOrigem = creditoorigem;

            return this.Build();
        }

        public Snm ComCalculaFecopDecreto29560De08(bool calculafecopdecreto29560de08)
        {
            this.CalculaFecopDecreto29560De08 = calculafecopdecreto29560de08;

            return this.Build();
        }
    }
}
