/*
 * Builds the XTC record from sixteen values: information type, establishment, CFOP, six
 * substitution and single-phase flags, exempt amount, foreign and ISS-retained flags, activity,
 * favoured state, favoured municipality and revenue amount. ObterLinha writes them in that order
 * as one pipe-delimited line, passing the booleans through FormatarBoleano and Cfop through
 * FormatarInteiro. Criar starts an empty record, and each Com method stores its value on the
 * current instance and returns a copy holding all sixteen values. ComCodigoMunicipioFavorecido is
 * the only setter that reshapes its input before storing it.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Xtc: IRegistro
    {
        private Xtc()
        {
        }

        /// <summary>
        /// Eight parameters are bools, in runs of up to six, so the call in Build must follow this
        /// order exactly. A swap still compiles and quietly moves a flag to another column.
        /// </summary>
        private Xtc(string tipoinformacao, string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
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

        public string Tipo => "XTC";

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

        /// <summary>
        /// Stored as text because ComCodigoMunicipioFavorecido converts its int argument before
        /// storing it.
        /// </summary>
        public string UfFavorecida { get; protected set; }

        public string CodigoMunicipioFavorecido { get; protected set; }

        public decimal ValorReceita { get; protected set; }

        public string ObterLinha()
        {
            // The widths cap the text fields after cleaning, e.g. a state given as "CEX" keeps
            // "CE", and an activity longer than 9 characters is cut. Both amounts use two decimal
            // places.
            return $""
                       + $"{Tipo}"
                       + $"{TipoInformacao.FormatarAlfanumerico(1)}"
                       + $"{Estabelecimento.FormatarAlfanumerico(4)}"
                       + $"{Cfop.FormatarInteiro()}"
                       + $"{SubstituicaoIcms.FormatarBoleano()}"
                       + $"{SubstituicaoIpi.FormatarBoleano()}"
                       + $"{SubstituicaoCofins.FormatarBoleano()}"
                       + $"{SubstituicaoPisPasep.FormatarBoleano()}"
                       + $"{CofinsMonofasico.FormatarBoleano()}"
                       + $"{PisMonofasico.FormatarBoleano()}"
                       + $"{ValorIsentas.FormatarNumerico()}"
                       + $"{Exterior.FormatarBoleano()}"
                       + $"{IssRetido.FormatarBoleano()}"
                       + $"{Atividade.FormatarAlfanumerico(9)}"
                       + $"{UfFavorecida.FormatarAlfanumerico(2)}"
                       + $"{CodigoMunicipioFavorecido.FormatarAlfanumerico(5)}"
                       + $"{ValorReceita.FormatarNumerico()}"
                ;
        }

        protected Xtc Build()
        {
            // The municipality is passed as the already stored string, so CopiarTexto is not
            // applied again when other Com methods make copies.
            return new Xtc(TipoInformacao, Estabelecimento, Cfop, SubstituicaoIcms, SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep, CofinsMonofasico, PisMonofasico, ValorIsentas, Exterior, IssRetido, Atividade, UfFavorecida, CodigoMunicipioFavorecido, ValorReceita);
        }

        public static Xtc Criar()
        {
            return new Xtc();
        }

        public Xtc ComTipoInformacao(string tipoinformacao)
        {
            TipoInformacao = tipoinformacao;
            return Build();
        }

        public Xtc ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Xtc ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        /// <summary>
        /// Each Com method also changes the instance it is called on, so a reference taken earlier
        /// in a chain sees the new value too.
        /// </summary>
        public Xtc ComSubstituicaoIcms(bool substituicaoicms)
        {
            SubstituicaoIcms = substituicaoicms;
            return Build();
        }

        public Xtc ComSubstituicaoIpi(bool substituicaoipi)
        {
            SubstituicaoIpi = substituicaoipi;
            return Build();
        }

        public Xtc ComSubstituicaoCofins(bool substituicaocofins)
        {
            SubstituicaoCofins = substituicaocofins;
            return Build();
        }

        public Xtc ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            SubstituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Xtc ComCofinsMonofasico(bool cofinsmonofasico)
        {
            CofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Xtc ComPisMonofasico(bool pismonofasico)
        {
            PisMonofasico = pismonofasico;
            return Build();
        }

        public Xtc ComValorIsentas(decimal valorisentas)
        {
            ValorIsentas = valorisentas;
            return Build();
        }

        public Xtc ComExterior(bool exterior)
        {
            Exterior = exterior;
            return Build();
        }

        public Xtc ComIssRetido(bool issretido)
        {
            IssRetido = issretido;
            return Build();
        }

        public Xtc ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Xtc ComUfFavorecida(string uffavorecida)
        {
            UfFavorecida = uffavorecida;
            return Build();
        }

        /// <summary>
        /// Unlike the other setters, this one takes an int. Its decimal text is passed to
        /// HelperString.CopiarTexto with 2, 5 and true, and only that method's result is stored, so
        /// the stored code need not equal the full number given. ObterLinha still caps it at 5
        /// characters.
        /// </summary>
        public Xtc ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            var nrItemCFOP = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
            CodigoMunicipioFavorecido = nrItemCFOP;
            return Build();
        }

        public Xtc ComValorReceita(decimal valorreceita)
        {
            ValorReceita = valorreceita;
            return Build();
        }
    }
}
