/*
 * Builds the XDT line of the fixed-width fiscal export. It carries an information type, an
 * establishment, a CFOP, a set of yes/no tax flags, exempt and revenue amounts, an activity, and a
 * favoured state and municipality. Instances come from Criar and are filled by Com* calls that set
 * the value on the receiver and return a copy made by Build. ObterLinha joins the fields in a
 * fixed order after the literal code. The municipality setter is the only one that transforms its
 * input before storing it.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Xdt : IRegistro
    {
        private Xdt()
        {
        }

        /// <summary>
        /// Called only by Build. Parameters are positional and eight of them are bool, so a swapped
        /// pair in Build would still compile and would move flags between slots.
        /// </summary>
        private Xdt(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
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

        public string Tipo { get { return "XDT"; } }

        public string TipoInformacao { get; protected set; }

        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// Stored as int and written with FormatarInteiro, which is given no size argument here,
        /// unlike the text fields.
        /// </summary>
        public int Cfop { get; protected set; }

        /// <summary>
        /// Each of the eight bool properties is written by FormatarBoleano, at the position it has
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
        /// Holds the text produced by ComCodigoMunicipioFavorecido, not the full integer code
        /// passed to that method.
        /// </summary>
        public string CodigoMunicipioFavorecido { get; protected set; }

        public decimal ValorReceita { get; protected set; }

        /// <summary>
        /// The order of terms is the record layout: type code, TipoInformacao with size 1,
        /// establishment with 4, CFOP, six tax flags, exempt value, two more flags, activity with
        /// 9, state with 2, municipality with 5, then revenue. Reordering or dropping a term moves
        /// every later field.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(TipoInformacao, 1) +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarInteiro(Cfop) +
                Formatos.FormatarBoleano(SubstituicaoIcms) +
                Formatos.FormatarBoleano(SubstituicaoIpi) +
                Formatos.FormatarBoleano(SubstituicaoCofins) +
                Formatos.FormatarBoleano(SubstituicaoPisPasep) +
                Formatos.FormatarBoleano(CofinsMonofasico) +
                Formatos.FormatarBoleano(PisMonofasico) +
                Formatos.FormatarNumerico(ValorIsentas, 2) +
                Formatos.FormatarBoleano(Exterior) +
                Formatos.FormatarBoleano(IssRetido) +
                Formatos.FormatarAlfanumerico(Atividade, 9) +
                Formatos.FormatarAlfanumerico(UfFavorecida, 2) +
                Formatos.FormatarAlfanumerico(CodigoMunicipioFavorecido, 5) +
                Formatos.FormatarNumerico(ValorReceita, 2);
        }

        /// <summary>
        /// Copies all sixteen values into a new instance; any added field must also be passed here
        /// and accepted by the constructor.
        /// </summary>
        protected Xdt Build()
        {
            return new Xdt(TipoInformacao,
                            Estabelecimento,
                            Cfop,
                            SubstituicaoIcms,
                            SubstituicaoIpi,
                            SubstituicaoCofins,
                            SubstituicaoPisPasep,
                            CofinsMonofasico,
                            PisMonofasico,
                            ValorIsentas,
                            Exterior,
                            IssRetido,
                            Atividade,
                            UfFavorecida,
                            CodigoMunicipioFavorecido,
                            ValorReceita);
        }

        /// <summary>
        /// Starts the chain with every value at its default: null text, zero numbers and false
        /// flags.
        /// </summary>
        public static Xdt Criar()
        {
            return new Xdt();
        }

        public Xdt ComTipoInformacao(string tipoinformacao)
        {
            TipoInformacao = tipoinformacao;

            return Build();
        }

        public Xdt ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;

            return Build();
        }

        public Xdt ComCfop(int cfop)
        {
            Cfop = cfop;

            return Build();
        }

        public Xdt ComSubstituicaoIcms(bool substituicaoicms)
        {
            SubstituicaoIcms = substituicaoicms;

            return Build();
        }

        public Xdt ComSubstituicaoIpi(bool substituicaoipi)
        {
            SubstituicaoIpi = substituicaoipi;

            return Build();
        }

        public Xdt ComSubstituicaoCofins(bool substituicaocofins)
        {
            SubstituicaoCofins = substituicaocofins;

            return Build();
        }

        public Xdt ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            SubstituicaoPisPasep = substituicaopispasep;

            return Build();
        }

        public Xdt ComCofinsMonofasico(bool cofinsmonofasico)
        {
            CofinsMonofasico = cofinsmonofasico;

            return Build();
        }

        public Xdt ComPisMonofasico(bool pismonofasico)
        {
            PisMonofasico = pismonofasico;

            return Build();
        }

        public Xdt ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;

            return Build();
        }

        public Xdt ComExterior(bool exterior)
        {
            Exterior = exterior;

            return Build();
        }

        public Xdt ComIssRetido(bool issretido)
        {
            IssRetido = issretido;

            return Build();
        }

        public Xdt ComAtividade(string atividade)
        {
            Atividade = atividade;

            return Build();
        }

        /// <summary>
        /// Stored as given; ObterLinha writes it with slot size 2.
        /// </summary>
        public Xdt ComUfFavorecida(string uffavorecida)
        {
            UfFavorecida = uffavorecida;

            return Build();
        }

        /// <summary>
        /// Unlike the other setters, it takes an int. The int is turned into its decimal text and
        /// passed to HelperString.CopiarTexto with 2, 5 and true. Only that result is stored, and
        /// ObterLinha writes it in the slot of size 5.
        /// </summary>
        public Xdt ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            var isttGetMunicipio = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
            CodigoMunicipioFavorecido = isttGetMunicipio;

            return Build();
        }

        public Xdt ComValorReceita(decimal valorreceita)
        {
            ValorReceita = valorreceita;

            return Build();
        }
    }
}
