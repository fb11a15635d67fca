/*
 * Builds an XCF record and renders it as a single line. Criar starts from defaults, and each Com*
 * method sets one value on the current instance and returns a copy made by Build. ObterLinha
 * writes the type, two text fields, the CFOP, six boolean flags, the exempt amount, two more
 * flags, the activity, the favoured UF and municipality, and the revenue value. The municipality
 * code is the only value transformed when it is set: it arrives as an int and is stored as text.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    public class Xcf : IRegistro
    {
        private Xcf()
        {

        }

        /// <summary>
        /// Called only by Build. Eight bool parameters appear in two runs (six then two), so a
        /// swapped argument in Build compiles and silently exchanges two flags.
        /// </summary>
        private Xcf(
            string tipoinformacao,
            string estabelecimento,
            int cfop,
            bool substituicaoicms,
            bool substituicaoipi,
            bool substituicaocofins,
            bool substituicaopispasep,
            bool cofinsmonofasico,
            bool pismonofasico,
            decimal valorisentas,
            bool exterior,
            bool issretido,
            string atividade,
            string uffavorecida,
            string codigomunicipiofavorecido,
            decimal valorreceita)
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

        /// <summary>
        /// Record type prefix written first by ObterLinha.
        /// </summary>
        public string Tipo => "XCF";

        public string TipoInformacao { get; protected set; }

        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// Written with FormatarInteiro, which receives no width here, unlike the text and numeric
        /// fields.
        /// </summary>
        public int Cfop { get; protected set; }

        /// <summary>
        /// The eight bool properties are each rendered through FormatarBoleano, in the order listed
        /// in ObterLinha.
        /// </summary>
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

        /// <summary>
        /// Stored as text even though ComCodigoMunicipioFavorecido takes an int; the conversion
        /// happens in that setter.
        /// </summary>
        public string CodigoMunicipioFavorecido { get; protected set; }

        public decimal ValorReceita { get; protected set; }

        /// <summary>
        /// Field order follows the constructor: the six substitution and monophasic flags come
        /// before ValorIsentas, while Exterior and IssRetido follow it. Changing the order, or a
        /// width argument, moves every later field of the line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo + Formatos.FormatarAlfanumerico(TipoInformacao, 1) + Formatos.FormatarAlfanumerico(Estabelecimento, 4) + Formatos.FormatarInteiro(Cfop) +
                   Formatos.FormatarBoleano(SubstituicaoIcms) + Formatos.FormatarBoleano(SubstituicaoIpi) +
                   Formatos.FormatarBoleano(SubstituicaoCofins) + Formatos.FormatarBoleano(SubstituicaoPisPasep) +
                   Formatos.FormatarBoleano(CofinsMonofasico) + Formatos.FormatarBoleano(PisMonofasico) +
                   Formatos.FormatarNumerico(ValorIsentas, 2) + Formatos.FormatarBoleano(Exterior) +
                   Formatos.FormatarBoleano(IssRetido) + Formatos.FormatarAlfanumerico(Atividade, 9) +
                   Formatos.FormatarAlfanumerico(UfFavorecida, 2) + Formatos.FormatarAlfanumerico(CodigoMunicipioFavorecido, 5) + Formatos.FormatarNumerico(ValorReceita, 2);
        }

        /// <summary>
        /// Copies all sixteen properties into a new instance; a property missing here would be lost
        /// on the next Com* call.
        /// </summary>
        protected Xcf Build()
        {
            return new Xcf(TipoInformacao, Estabelecimento, Cfop, SubstituicaoIcms, SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep
                , CofinsMonofasico, PisMonofasico, ValorIsentas, Exterior, IssRetido, Atividade ,UfFavorecida, CodigoMunicipioFavorecido, ValorReceita);
        }

        /// <summary>
        /// Entry point; strings start null, numbers at 0 and flags false.
        /// </summary>
        public static Xcf Criar()
        {
            return new Xcf();
        }

        /// <summary>
        /// Pattern shared by every Com* method: mutate this instance, then return a copy.
        /// </summary>
        public Xcf ComTipoInformacao(string tipoinformacao)
        {
            TipoInformacao = tipoinformacao;
            return Build();
        }

        public Xcf ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Xcf ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Xcf ComSubstituicaoIcms(bool substituicaoicms)
        {
            SubstituicaoIcms = substituicaoicms;
            return Build();
        }

        public Xcf ComSubstituicaoIpi(bool substituicaoipi)
        {
            SubstituicaoIpi = substituicaoipi;
            return Build();
        }

        public Xcf ComSubstituicaoCofins(bool substituicaocofins)
        {
            SubstituicaoCofins = substituicaocofins;
            return Build();
        }

        public Xcf ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            SubstituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Xcf ComCofinsMonofasico(bool cofinsmonofasico)
        {
            CofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Xcf ComPisMonofasico(bool pismonofasico)
        {
            PisMonofasico = pismonofasico;
            return Build();
        }

        public Xcf ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }

        public Xcf ComExterior(bool exterior)
        {
            Exterior = exterior;
            return Build();
        }

        public Xcf ComIssRetido(bool issretido)
        {
            IssRetido = issretido;
            return Build();
        }

        public Xcf ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Xcf ComUfFavorecida(string uffavorecida)
        {
            UfFavorecida = uffavorecida;
            return Build();
        }

        /// <summary>
        /// The local variable shadows the property of the same name, so the assignment needs this.
        /// The int is turned into its decimal text, cut by CopiarTexto(2, 5, true), and later
        /// written in a field of width 5.
        /// </summary>
        public Xcf ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            var CodigoMunicipioFavorecido = codigomunicipiofavorecido.ToString().CopiarTexto(2, 5, true);
            this.CodigoMunicipioFavorecido = CodigoMunicipioFavorecido;
            return Build();
        }

        public Xcf ComValorReceita(decimal valorreceita)
        {
            ValorReceita = valorreceita;
            return Build();
        }
    }
}
