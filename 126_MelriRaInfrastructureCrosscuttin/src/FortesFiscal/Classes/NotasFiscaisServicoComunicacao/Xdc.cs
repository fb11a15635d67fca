/*
 * Produces the "XDC" record line. It holds an information type, an establishment, a CFOP, eight
 * yes/no flags written through FormatarBoleano, an exempt amount, an activity, a state, a
 * municipality code and a revenue value. Criar gives an empty object, and each chained Com call
 * assigns and returns a new Xdc from Build. ComCodigoMunicipioFavorecido is the only setter that
 * changes its input: it takes an integer and stores text derived through HelperString.CopiarTexto,
 * while every other setter stores its argument unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    public class Xdc : IRegistro
    {
        private Xdc()
        {

        }

        /// <summary>
        /// The parameter order must match Build. Eight bool parameters sit close together, so a
        /// swap among them would compile and exchange flags without any error.
        /// </summary>
        private Xdc(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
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
            get
            {
                return "XDC";
            }
        }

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

        /// <summary>
        /// Stored as text produced by ComCodigoMunicipioFavorecido from an integer, and written
        /// into a five-character slot.
        /// </summary>
        public string CodigoMunicipioFavorecido { get; protected set; }

        public decimal ValorReceita { get; protected set; }

        /// <summary>
        /// The flags appear in this order: ICMS, IPI, COFINS and PIS/PASEP substitution, then
        /// COFINS and PIS monofasico, then after ValorIsentas come Exterior and IssRetido. Swapping
        /// two bool terms compiles and silently swaps their columns.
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

        #region Metodos Set

        /// <summary>
        /// Copies every current value, including the already derived municipality text, into the
        /// returned object.
        /// </summary>
        protected Xdc Build()
        {
            return new Xdc(TipoInformacao, Estabelecimento, Cfop, SubstituicaoIcms, SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep, CofinsMonofasico, PisMonofasico, ValorIsentas, Exterior, IssRetido, Atividade, UfFavorecida, CodigoMunicipioFavorecido, ValorReceita);
        }

        /// <summary>
        /// Both constructors are private, so every Xdc starts here with false flags, zero amounts
        /// and null strings.
        /// </summary>
        public static Xdc Criar()
        {
            return new Xdc();
        }

        /// <summary>
        /// Each Com method assigns on the current instance and then returns a copy. Callers should
        /// keep chaining on the returned object.
        /// </summary>
        public Xdc ComTipoInformacao(string tipoinformacao)
        {
            TipoInformacao = tipoinformacao;
            return Build();
        }

        public Xdc ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Xdc ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Xdc ComSubstituicaoIcms(bool substituicaoicms)
        {
            SubstituicaoIcms = substituicaoicms;
            return Build();
        }

        public Xdc ComSubstituicaoIpi(bool substituicaoipi)
        {
            SubstituicaoIpi = substituicaoipi;
            return Build();
        }

        public Xdc ComSubstituicaoCofins(bool substituicaocofins)
        {
            SubstituicaoCofins = substituicaocofins;
            return Build();
        }

        public Xdc ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            SubstituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Xdc ComCofinsMonofasico(bool cofinsmonofasico)
        {
            CofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Xdc ComPisMonofasico(bool pismonofasico)
        {
            PisMonofasico = pismonofasico;
            return Build();
        }

        public Xdc ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }

        public Xdc ComExterior(bool exterior)
        {
            Exterior = exterior;
            return Build();
        }

        public Xdc ComIssRetido(bool issretido)
        {
            IssRetido = issretido;
            return Build();
        }

        public Xdc ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Xdc ComUfFavorecida(string uffavorecida)
        {
            UfFavorecida = uffavorecida;
            return Build();
        }

        /// <summary>
        /// The number becomes decimal digits through int.ToString with no padding. Only what
        /// HelperString.CopiarTexto returns for the arguments 2, 5 and true is kept, and the
        /// original integer cannot be read back from the object.
        /// </summary>
        public Xdc ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            string cod = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
            CodigoMunicipioFavorecido = cod;
            return Build();
        }

        public Xdc ComValorReceita(decimal valorreceita)
        {
            ValorReceita = valorreceita;
            return Build();
        }

        #endregion Metodos Set
    }
}
