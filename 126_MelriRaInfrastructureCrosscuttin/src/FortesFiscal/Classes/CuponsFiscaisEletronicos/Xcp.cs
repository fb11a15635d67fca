/*
 * Builds one fixed-layout text line for a record typed "XCP" from a set of code, flag and amount
 * fields. A caller starts from Criar, chains Com* calls, then calls ObterLinha. Each Com* call
 * writes its value into the current instance and returns a fresh copy from Build, so earlier
 * values stay in later copies. Only the municipality setter changes its input before storing it:
 * it takes an integer and passes its text through a helper.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    /// <summary>
    /// Every value has a protected setter, so outside code sets values only through the Com*
    /// methods.
    /// </summary>
    public class Xcp : Interfaces.IRegistro
    {
        /// <summary>
        /// Reached only through Criar. It leaves the five string fields null, the flags false, and
        /// Cfop and the amounts zero.
        /// </summary>
        private Xcp()
        {

        }

        /// <summary>
        /// Used only by Build. Its parameter order must match Build's argument order, because
        /// neighbouring parameters often share the bool or string type and a swap would still
        /// compile.
        /// </summary>
        private Xcp(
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
            decimal valorreceita
            )
        {
            this.TipoInformacao = tipoinformacao;
            this.Estabelecimento = estabelecimento;
            this.Cfop = cfop;
            this.SubstituicaoIcms = substituicaoicms;
            this.SubstituicaoIpi = substituicaoipi;
            this.SubstituicaoCofins = substituicaocofins;
            this.SubstituicaoPisPasep = substituicaopispasep;
            this.CofinsMonofasico = cofinsmonofasico;
            this.PisMonofasico = pismonofasico;
            this.ValorIsentas = valorisentas;
            this.Exterior = exterior;
            this.IssRetido = issretido;
            this.Atividade = atividade;
            this.UfFavorecida = uffavorecida;
            this.CodigoMunicipioFavorecido = codigomunicipiofavorecido;
            this.ValorReceita = valorreceita;
        }

        /// <summary>
        /// Fixed prefix written at the start of every line.
        /// </summary>
        public string Tipo { get { return "XCP"; } }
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
        /// Joins the prefix and each field in a fixed order with no separators. Strings go through
        /// FormatarAlfanumerico with the widths given here, flags through FormatarBoleano, amounts
        /// with two decimals, and Cfop through FormatarInteiro with no width argument.
        /// </summary>
        public string ObterLinha()
        {
            // The width arguments 1, 4, 9, 2 and 5 set field sizes within the line. Changing one,
            // or reordering terms, moves every later field.
            return this.Tipo +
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
        /// Copies every current value into a new instance. Strings are copied as references, which
        /// is harmless because .NET strings cannot be changed.
        /// </summary>
        protected Xcp Build()
        {
            return new Xcp(
                this.TipoInformacao,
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
                this.ValorReceita
                );
        }

        /// <summary>
        /// Entry point for building a record; follow it with Com* calls before ObterLinha.
        /// </summary>
        public static Xcp Criar()
        {
            return new Xcp();
        }

        /// <summary>
        /// Each Com* method sets one property on this instance and then returns a new copy from
        /// Build that holds all values set so far.
        /// </summary>
        public Xcp ComTipoInformacao(string tipoinformacao)
        {
            this.TipoInformacao = tipoinformacao;
            return this.Build();
        }
        public Xcp ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;
            return this.Build();
        }
        public Xcp ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }
        public Xcp ComSubstituicaoIcms(bool substituicaoicms)
        {
            this.SubstituicaoIcms = substituicaoicms;
            return this.Build();
        }
        public Xcp ComSubstituicaoIpi(bool substituicaoipi)
        {
            this.SubstituicaoIpi = substituicaoipi;
            return this.Build();
        }
        public Xcp ComSubstituicaoCofins(bool substituicaocofins)
        {
            this.SubstituicaoCofins = substituicaocofins;
            return this.Build();
        }
        public Xcp ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            this.SubstituicaoPisPasep = substituicaopispasep;
            return this.Build();
        }
        public Xcp ComCofinsMonofasico(bool cofinsmonofasico)
        {
            this.CofinsMonofasico = cofinsmonofasico;
            return this.Build();
        }
        public Xcp ComPisMonofasico(bool pismonofasico)
        {
            this.PisMonofasico = pismonofasico;
            return this.Build();
        }
        public Xcp ComValorIsentas(decimal valorisentas)
        {
            this.ValorIsentas = valorisentas;
            return this.Build();
        }
        public Xcp ComExterior(bool exterior)
        {
            this.Exterior = exterior;
            return this.Build();
        }
        public Xcp ComIssRetido(bool issretido)
        {
            this.IssRetido = issretido;
            return this.Build();
        }
        public Xcp ComAtividade(string atividade)
        {
            this.Atividade = atividade;
            return this.Build();
        }
        public Xcp ComUfFavorecida(string uffavorecida)
        {
            this.UfFavorecida = uffavorecida;
            return this.Build();
        }
        /// <summary>
        /// Unlike the other setters, this one takes an int. It converts the int to its decimal text
        /// and stores whatever HelperString.CopiarTexto returns for the arguments 2, 5 and true.
        /// ObterLinha later formats that stored string to width 5.
        /// </summary>
        public Xcp ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            this.CodigoMunicipioFavorecido = Crosscutting.Helper.HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
            return this.Build();
        }
        /// <summary>
        /// Last setter in the chain pattern; ValorReceita is also the last field written by
        /// ObterLinha.
        /// </summary>
        public Xcp ComValorReceita(decimal valorreceita)
        {
            this.ValorReceita = valorreceita;
            return this.Build();
        }
    }

}
