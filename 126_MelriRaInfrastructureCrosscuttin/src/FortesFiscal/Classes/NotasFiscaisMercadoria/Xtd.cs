/*
 * Holds one XTD record and renders it as one line behind the literal XTD. The line carries
 * TipoInformacao, Estabelecimento and Cfop, six substitution or monofasico flags, ValorIsentas,
 * the Exterior and IssRetido flags, Atividade, UfFavorecida, CodigoMunicipioFavorecido and
 * ValorReceita. Values arrive through chained Com* calls that write onto the receiver and return a
 * fresh copy from Build, so the final object holds everything set along the chain. Only the
 * municipality code is transformed on input; every other value is stored as given and formatted
 * only in ObterLinha.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Xtd : IRegistro
    {
        /// <summary>
        /// Only Build calls this; because many bool parameters sit next to each other, a reordering
        /// here or in Build would still compile and silently swap flags.
        /// </summary>
        private Xtd(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
        {
            TipoInformacao = tipoinformacao;
            Estabelecimento = estabelecimento;
            Cfop = cfop;
            SubstituicaoIcms = substituicaoicms;
            SubstituicaoIpi = substituicaoipi;
            SubstituicaoCofins = substituicaocofins;
            SubstituicaoPisPasep = substituicaopispasep;
            CofinsMonofasico = cofinsmonofasico;
            PisMonofasico = pismonofasico;
            ValorIsentas = valorisentas;
            Exterior = exterior;
            IssRetido = issretido;
            Atividade = atividade;
            UfFavorecida = uffavorecida;
            CodigoMunicipioFavorecido = codigomunicipiofavorecido;
            ValorReceita = valorreceita;
        }

        public string Tipo
        {
            get { return "XTD"; }
        }

        /// <summary>
        /// Written as a single-position field through FormatarAlfanumerico with 1; nothing in this
        /// class checks its length.
        /// </summary>
        public string TipoInformacao { get; protected set; }

        public string Estabelecimento { get; protected set; }

        public int Cfop { get; protected set; }

        public bool SubstituicaoIcms { get; protected set; }

        public bool SubstituicaoIpi { get; protected set; }

        public bool SubstituicaoCofins { get; protected set; }

        public bool SubstituicaoPisPasep { get; protected set; }

        public bool CofinsMonofasico { get; protected set; }

        public bool PisMonofasico { get; protected set; }

        public decimal ValorIsentas { get; protected set; }

        public bool Exterior { get; protected set; }

        public bool IssRetido { get; protected set; }

        public string Atividade { get; protected set; }

        public string UfFavorecida { get; protected set; }

        public string CodigoMunicipioFavorecido { get; protected set; }

        public decimal ValorReceita { get; protected set; }

        /// <summary>
        /// Fields are concatenated with no separator, in the same order as the constructor
        /// parameters. Each bool goes through FormatarBoleano, Cfop through FormatarInteiro, the
        /// two amounts through FormatarNumerico with 2, and the text fields through
        /// FormatarAlfanumerico with 1, 4, 9, 2 and 5. Inserting a field anywhere but at the end
        /// shifts every later position.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(this.TipoInformacao, 1) +
                   Formatos.FormatarAlfanumerico(this.Estabelecimento, 4) +
                   Formatos.FormatarInteiro(this.Cfop) +
                   Formatos.FormatarBoleano(this.SubstituicaoIcms) +
                   Formatos.FormatarBoleano(this.SubstituicaoIpi) +
                   Formatos.FormatarBoleano(this.SubstituicaoCofins) +
                   Formatos.FormatarBoleano(this.SubstituicaoPisPasep) +
                   Formatos.FormatarBoleano(this.CofinsMonofasico) +
                   Formatos.FormatarBoleano(this.PisMonofasico) +
                   Formatos.FormatarNumerico(this.ValorIsentas, 2) +
                   Formatos.FormatarBoleano(this.Exterior) +
                   Formatos.FormatarBoleano(this.IssRetido) +
                   Formatos.FormatarAlfanumerico(this.Atividade, 9) +
                   Formatos.FormatarAlfanumerico(this.UfFavorecida, 2) +
                   Formatos.FormatarAlfanumerico(this.CodigoMunicipioFavorecido, 5) +
                   Formatos.FormatarNumerico(this.ValorReceita, 2);
        }

        /// <summary>
        /// Copies all sixteen values; a property missing here would fall back to its default in the
        /// copy each Com* call returns.
        /// </summary>
        protected Xtd Build()
        {
            return new Xtd(this.TipoInformacao, 
                this.Estabelecimento, 
                this.Cfop, 
                this.SubstituicaoIcms, 
                this.SubstituicaoIpi, 
                this.SubstituicaoCofins, 
                this.SubstituicaoPisPasep, 
                this.CofinsMonofasico, 
                this.PisMonofasico, 
                this.ValorIsentas, 
                this.Exterior, 
                this.IssRetido, 
                this.Atividade, 
                this.UfFavorecida, 
                this.CodigoMunicipioFavorecido, 
                this.ValorReceita);
        }

        /// <summary>
        /// Returns an instance with null strings, zero Cfop and amounts, and every flag false, so
        /// any flag not set explicitly is emitted as false.
        /// </summary>
        public static Xtd Criar()
        {
            return new Xtd();
        }

        /// <summary>
        /// Private, so Criar is the only way to start a chain.
        /// </summary>
        private Xtd()
        {
        }

        /// <summary>
        /// Like each Com* method, this changes the receiver as well as returning a copy, so the
        /// object it was called on also holds this value.
        /// </summary>
        public Xtd ComTipoInformacao(string tipoinformacao)
        {
            this.TipoInformacao = tipoinformacao;

            return Build();
        }

        public Xtd ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;

            return Build();
        }

        public Xtd ComCfop(int cfop)
        {
            this.Cfop = cfop;

            return Build();
        }

        public Xtd ComSubstituicaoIcms(bool substituicaoicms)
        {
            this.SubstituicaoIcms = substituicaoicms;

            return Build();
        }

        public Xtd ComSubstituicaoIpi(bool substituicaoipi)
        {
            this.SubstituicaoIpi = substituicaoipi;

            return Build();
        }

        public Xtd ComSubstituicaoCofins(bool substituicaocofins)
        {
            this.SubstituicaoCofins = substituicaocofins;

            return Build();
        }

        public Xtd ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            this.SubstituicaoPisPasep = substituicaopispasep;

            return Build();
        }

        public Xtd ComCofinsMonofasico(bool cofinsmonofasico)
        {
            this.CofinsMonofasico = cofinsmonofasico;

            return Build();
        }

        public Xtd ComPisMonofasico(bool pismonofasico)
        {
            this.PisMonofasico = pismonofasico;

            return Build();
        }

        public Xtd ComValorIsentas(decimal valorisentas)
        {
            this.ValorIsentas = valorisentas;

            return Build();
        }

        public Xtd ComExterior(bool exterior)
        {
            this.Exterior = exterior;

            return Build();
        }

        public Xtd ComIssRetido(bool issretido)
        {
            this.IssRetido = issretido;

            return Build();
        }

        public Xtd ComAtividade(string atividade)
        {
            this.Atividade = atividade;

            return Build();
        }

        public Xtd ComUfFavorecida(string uffavorecida)
        {
            this.UfFavorecida = uffavorecida;

            return Build();
        }

        /// <summary>
        /// The int is turned into decimal text and passed through CopiarTexto with 2, 5 and true
        /// before it is stored, so the property holds that result rather than the full code;
        /// Cgc.ComMunicipioColeta makes the same call.
        /// </summary>
        public Xtd ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            this.CodigoMunicipioFavorecido = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);

            return Build();
        }

        /// <summary>
        /// ValorReceita is the last field in the line, so this is the one value that can change
        /// without affecting any other position.
        /// </summary>
        public Xtd ComValorReceita(decimal valorreceita)
        {
            this.ValorReceita = valorreceita;

            return Build();
        }

    }
}
