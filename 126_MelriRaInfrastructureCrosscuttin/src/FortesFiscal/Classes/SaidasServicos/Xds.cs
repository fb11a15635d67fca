namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Informações adicionais sobre tribuntação
    /// </summary>
    public class Xds : IRegistro
    {
        /// <summary>
        /// Empty start for Criar. All flags start false, the values at zero, and the strings at
        /// null.
        /// </summary>
        private Xds()
        {
        }

        /// <summary>
        /// Full-state constructor used only by Build. TipoInformacao is not stored because it is
        /// constant.
        /// </summary>
        private Xds(string estabelecimento, int cfop, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, bool cofinsmonofasico, bool pismonofasico, decimal valorisentas, bool exterior, bool issretido, string atividade, string uffavorecida, string codigomunicipiofavorecido, decimal valorreceita)
        {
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
        /// Identificador do tipo do registro
        /// </summary>
        public string Tipo => "XDS";

        /// <summary>
        /// Fixed information type for this record. It is always written as "2" in the one-character
        /// column after the record tag.
        /// </summary>
        public string TipoInformacao => "2";
        /// <summary>
        /// Estabelecimento
        /// </summary>
        public string Estabelecimento { get; protected set; }
        /// <summary>
        /// CFOP
        /// </summary>
        public int Cfop { get; protected set; }
        /// <summary>
        /// Substituinção do ICMS
        /// </summary>
        public bool SubstituicaoIcms { get; protected set; }
        /// <summary>
        /// Substituição IPI
        /// </summary>
        public bool SubstituicaoIpi { get; protected set; }
        /// <summary>
        /// Substituição de COFINS
        /// </summary>
        public bool SubstituicaoCofins { get; protected set; }
        /// <summary>
        /// Substituição de PIS
        /// </summary>
        public bool SubstituicaoPisPasep { get; protected set; }
        /// <summary>
        /// COFINS monofasico
        /// </summary>
        public bool CofinsMonofasico { get; protected set; }
        /// <summary>
        /// PIS Monofasico
        /// </summary>
        public bool PisMonofasico { get; protected set; }
        /// <summary>
        /// Valor de isenta e não tributadas
        /// </summary>
        public decimal ValorIsentas { get; protected set; }
        /// <summary>
        /// Sim se for operação do exterior
        /// </summary>
        public bool Exterior { get; protected set; }
        /// <summary>
        /// Sim se ISS retido
        /// </summary>
        public bool IssRetido { get; protected set; }
        /// <summary>
        /// Codigo da atividade
        /// </summary>
        public string Atividade { get; protected set; }
        /// <summary>
        /// UF do favorecido
        /// </summary>
        public string UfFavorecida { get; protected set; }
        /// <summary>
        /// Codigo do municipio
        /// </summary>
        public string CodigoMunicipioFavorecido { get; protected set; }
        /// <summary>
        /// Valor da receita
        /// </summary>
        public decimal ValorReceita { get; protected set; }
        /// <summary>
        /// Obtém a linha do arquivo
        /// </summary>
        /// <returns>Linha do arquivo</returns>
        public string ObterLinha()
        {
            // Fixed layout for XDS. Establishment takes 4 characters, activity 9, state 2 and
            // municipality 5. Booleans go through FormatarBoleano, and the two values use two
            // decimals. The order defines the columns.
            return
                this.Tipo +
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
        /// Build o Objeto
        /// </summary>
        /// <returns>Objeto construído</returns>
        protected Xds Build()
        {
            // Copies every field into a new instance. A property that is not passed here is lost
            // on the next builder step.
            return new Xds(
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
        /// Criar o objeto
        /// </summary>
        /// <returns>Objeto criado</returns>
        public static Xds Criar()
        {
            return new Xds();
        }

        /// <summary>
        /// Estabelecimento
        /// </summary>
        /// <param name="estabelecimento">Atribuição de Estabelecimento</param>
        /// <returns>O Builder</returns>
        public Xds ComEstabelecimento(string estabelecimento)
        {
            // The assignment changes the receiver as well as the copy returned by Build. Later
            // steps must be applied to the returned object.
            this.Estabelecimento = estabelecimento;
            return this.Build();
        }

        /// <summary>
        /// CFOP
        /// </summary>
        /// <param name="cfop">Atribuição de Cfop</param>
        /// <returns>O Builder</returns>
        public Xds ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }

        /// <summary>
        /// Substituinção do ICMS
        /// </summary>
        /// <param name="substituicaoicms">Atribuição de SubstituicaoIcms</param>
        /// <returns>O Builder</returns>
        public Xds ComSubstituicaoIcms(bool substituicaoicms)
        {
            this.SubstituicaoIcms = substituicaoicms;
            return this.Build();
        }

        /// <summary>
        /// Substituição IPI
        /// </summary>
        /// <param name="substituicaoipi">Atribuição de SubstituicaoIpi</param>
        /// <returns>O Builder</returns>
        public Xds ComSubstituicaoIpi(bool substituicaoipi)
        {
            this.SubstituicaoIpi = substituicaoipi;
            return this.Build();
        }

        /// <summary>
        /// Substituição de COFINS
        /// </summary>
        /// <param name="substituicaocofins">Atribuição de SubstituicaoCofins</param>
        /// <returns>O Builder</returns>
        public Xds ComSubstituicaoCofins(bool substituicaocofins)
        {
            this.SubstituicaoCofins = substituicaocofins;
            return this.Build();
        }

        /// <summary>
        /// Substituição de PIS
        /// </summary>
        /// <param name="substituicaopispasep">Atribuição de SubstituicaoPisPasep</param>
        /// <returns>O Builder</returns>
        public Xds ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            this.SubstituicaoPisPasep = substituicaopispasep;
            return this.Build();
        }

        /// <summary>
        /// COFINS monofasico
        /// </summary>
        /// <param name="cofinsmonofasico">Atribuição de CofinsMonofasico</param>
        /// <returns>O Builder</returns>
        public Xds ComCofinsMonofasico(bool cofinsmonofasico)
        {
            this.CofinsMonofasico = cofinsmonofasico;
            return this.Build();
        }

        /// <summary>
        /// PIS Monofasico
        /// </summary>
        /// <param name="pismonofasico">Atribuição de PisMonofasico</param>
        /// <returns>O Builder</returns>
        public Xds ComPisMonofasico(bool pismonofasico)
        {
            this.PisMonofasico = pismonofasico;
            return this.Build();
        }

        /// <summary>
        /// Valor de isenta e não tributadas
        /// </summary>
        /// <param name="valorisentas">Atribuição de ValorIsentas</param>
        /// <returns>O Builder</returns>
        public Xds ComValorIsentas(decimal valorisentas)
        {
            this.ValorIsentas = valorisentas;
            return this.Build();
        }

        /// <summary>
        /// Sim se for operação do exterior
        /// </summary>
        /// <param name="exterior">Atribuição de Exterior</param>
        /// <returns>O Builder</returns>
        public Xds ComExterior(bool exterior)
        {
            this.Exterior = exterior;
            return this.Build();
        }

        /// <summary>
        /// Sim se ISS retido
        /// </summary>
        /// <param name="issretido">Atribuição de IssRetido</param>
        /// <returns>O Builder</returns>
        public Xds ComIssRetido(bool issretido)
        {
            this.IssRetido = issretido;
            return this.Build();
        }

        /// <summary>
        /// Codigo da atividade
        /// </summary>
        /// <param name="atividade">Atribuição de Atividade</param>
        /// <returns>O Builder</returns>
        public Xds ComAtividade(string atividade)
        {
            this.Atividade = atividade;
            return this.Build();
        }

        /// <summary>
        /// UF do favorecido
        /// </summary>
        /// <param name="uffavorecida">Atribuição de UfFavorecida</param>
        /// <returns>O Builder</returns>
        public Xds ComUfFavorecida(string uffavorecida)
        {
            this.UfFavorecida = uffavorecida;
            return this.Build();
        }

        /// <summary>
        /// Codigo do municipio
        /// </summary>
        /// <param name="codigomunicipiofavorecido">Atribuição de CodigoMunicipioFavorecido</param>
        /// <returns>O Builder</returns>
        public Xds ComCodigoMunicipioFavorecido(int codigomunicipiofavorecido)
        {
            // The municipality arrives as an integer and is stored as text taken from its decimal
            // digits through CopiarTexto with arguments 2 and 5. The result is what is later
            // fitted into the five-character column.
            string codigo = HelperString.CopiarTexto(codigomunicipiofavorecido.ToString(), 2, 5, true);
            this.CodigoMunicipioFavorecido = codigo;
            return this.Build();
        }

        /// <summary>
        /// Valor da receita
        /// </summary>
        /// <param name="valorreceita">Atribuição de ValorReceita</param>
        /// <returns>O Builder</returns>
        public Xds ComValorReceita(decimal valorreceita)
        {
            // Last column of the XDS line, written with two decimals.
            this.ValorReceita = valorreceita;
            return this.Build();
        }
    }
}
