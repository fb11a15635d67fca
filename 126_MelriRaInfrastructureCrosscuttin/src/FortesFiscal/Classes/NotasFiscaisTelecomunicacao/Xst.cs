/*
 * Builds one "XST" line. It holds the information type, establishment and CFOP, then flags for
 * ICMS, IPI, COFINS and PIS/PASEP substitution and for monophasic COFINS and PIS. After these come
 * the exempt amount, flags for foreign and ISS withheld, activity, favoured state, favoured
 * municipality code and revenue. ObterLinha writes them in that fixed order, with booleans going
 * through FormatarBoleano. A caller starts from Criar and chains Com methods; each sets a value on
 * the current object and returns a new copy from Build. Only the municipality setter transforms
 * its input before storing it.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    public class Xst: IRegistro
    {
        private Xst() { }

        private Xst(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, 
            bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, 
            bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, 
            string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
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

        public string Tipo => "XST";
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
        /// The concatenation order is the column layout, so a term moved or dropped shifts every
        /// later column. Text fields go through FormatarAlfanumerico with the width shown, the CFOP
        /// through FormatarInteiro, and both amounts through FormatarNumerico with 2.
        /// </summary>
        public string ObterLinha()
        {
            var linha = Tipo
                + Formatos.FormatarAlfanumerico(TipoInformacao, 1)
                + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                + Formatos.FormatarInteiro(Cfop)
                + Formatos.FormatarBoleano(SubstituicaoIcms)
                + Formatos.FormatarBoleano(SubstituicaoIpi)
                + Formatos.FormatarBoleano(SubstituicaoCofins)
                + Formatos.FormatarBoleano(SubstituicaoPisPasep)
                + Formatos.FormatarBoleano(CofinsMonofasico)
                + Formatos.FormatarBoleano(PisMonofasico)
                + Formatos.FormatarNumerico(ValorIsentas, 2)
                + Formatos.FormatarBoleano(Exterior)
                + Formatos.FormatarBoleano(IssRetido)
                + Formatos.FormatarAlfanumerico(Atividade, 9)
                + Formatos.FormatarAlfanumerico(UfFavorecida, 2)
                + Formatos.FormatarAlfanumerico(CodigoMunicipioFavorecido, 5)
                + Formatos.FormatarNumerico(ValorReceita, 2);
            return linha;
        }

        /// <summary>
        /// Copies every property into a new object. A new field must be added here, to the private
        /// constructor and to ObterLinha, or each Com call drops it from the copy.
        /// </summary>
        protected Xst Build()
        {
            var objeto = new Xst(TipoInformacao, Estabelecimento, Cfop, SubstituicaoIcms, 
                SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep, CofinsMonofasico,
                PisMonofasico, ValorIsentas, Exterior, IssRetido, Atividade, 
                UfFavorecida, CodigoMunicipioFavorecido, ValorReceita);
            return objeto;
        }

        /// <summary>
        /// All flags start false, amounts and CFOP zero and strings null, which is what the line
        /// gets for anything never set.
        /// </summary>
        public static Xst Criar()
        {
            var objeto = new Xst();
            return objeto;
        }

        public Xst ComTipoInformacao(string tipoinformacao)
        {
            TipoInformacao = tipoinformacao;
            return Build();
        }

        public Xst ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Xst ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        /// <summary>
        /// Each boolean setter stores the flag as given; its column comes from FormatarBoleano, one
        /// per flag, in the order of ObterLinha.
        /// </summary>
        public Xst ComSubstituicaoIcms(bool substituicaoicms)
        {
            SubstituicaoIcms = substituicaoicms;
            return Build();
        }

        public Xst ComSubstituicaoIpi(bool substituicaoipi)
        {
            SubstituicaoIpi = substituicaoipi;
            return Build();
        }

        public Xst ComSubstituicaoCofins(bool substituicaocofins)
        {
            SubstituicaoCofins = substituicaocofins;
            return Build();
        }

        public Xst ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            SubstituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Xst ComCofinsMonofasico(bool cofinsmonofasico)
        {
            CofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Xst ComPisMonofasico(bool pismonofasico)
        {
            PisMonofasico = pismonofasico;
            return Build();
        }

        /// <summary>
        /// Stored as given; no relation to ValorReceita is enforced here.
        /// </summary>
        public Xst ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }

        public Xst ComExterior(bool exterior)
        {
            Exterior = exterior;
            return Build();
        }

        public Xst ComIssRetido(bool issretido)
        {
            IssRetido = issretido;
            return Build();
        }

        public Xst ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        /// <summary>
        /// Stored as given and written with width 2.
        /// </summary>
        public Xst ComUfFavorecida(string uffavorecida)
        {
            UfFavorecida = uffavorecida;
            return Build();
        }

        /// <summary>
        /// Unlike the property, the parameter is an int. It is turned into its decimal text,
        /// CopiarTexto(2, 5, true) is applied, and only that result is stored; the raw number is
        /// not kept. An int carries no leading zeros, so a code whose text starts with zero has
        /// already lost that digit when CopiarTexto runs.
        /// </summary>
        public Xst ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            var cod = codigomunicipiofavorecido.ToString().CopiarTexto(2, 5, true);
            // ObterLinha later writes this stored text with width 5.
            CodigoMunicipioFavorecido = cod;
            return Build();
        }

        /// <summary>
        /// Like every Com method, this assigns on the receiver and returns a new copy, so both hold
        /// the new revenue.
        /// </summary>
        public Xst ComValorReceita(decimal valorreceita)
        {
            ValorReceita = valorreceita;
            return Build();
        }
    }
}
