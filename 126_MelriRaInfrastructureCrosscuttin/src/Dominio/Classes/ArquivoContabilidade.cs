/*
 * Defines six accounting-file record types. Each has a fixed four-character Tipo code and an
 * ObterLinha method that turns it into one delimited text line. Every type uses the same pattern:
 * Criar returns a blank instance, and each Com method writes one value onto the instance it is
 * called on. The Com method then calls Build, which copies every stored value into a new instance
 * and returns it, so calls can be chained. ObterLinha joins the Formatos output for Tipo and each
 * field in a fixed order, ending with Formatos.Delimitador. Registro2300 also holds sequences of
 * Registro2310 and Registro2330 records, which Build carries along but its own line does not
 * write.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Record 2190 holds four decimal amounts and one text field. Because every constructor is
    /// private, the only ways to obtain an instance are Criar and the Com chain that starts from
    /// it.
    /// </summary>
    public class Registro2190 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// Leaves every decimal at 0 and the text field null. A record taken from Criar with no Com
        /// calls therefore formats those default values.
        /// </summary>
        private Registro2190() { }

        /// <summary>
        /// Reached only through Build. It receives every stored value so that the new instance
        /// matches the source field for field. Tipo is not passed because it is a constant getter
        /// with no backing value.
        /// </summary>
        private Registro2190(decimal diferidas, decimal suspensao, decimal substituicaotributaria, decimal outras, string tipoatividaderateiovaloradicionadodime)
        {
            Diferidas = diferidas;
            Suspensao = suspensao;
            SubstituicaoTributaria = substituicaotributaria;
            Outras = outras;
            TipoAtividadeRateioValorAdicionadoDIME = tipoatividaderateiovaloradicionadodime;
        }

        #endregion Construtors

        #region Properties

        /// <summary>
        /// Fixed code written first on the line by ObterLinha. It has no setter, so Build never
        /// needs to copy it, and every instance reports the same code.
        /// </summary>
        public string Tipo { get { return "2190"; } }
      
        /// <summary>
        /// The setter is protected, but the constructors are private, so in practice only this
        /// class's own members assign these properties.
        /// </summary>
        public decimal Diferidas { get; protected set; }

        public decimal Suspensao { get; protected set; }

        public decimal SubstituicaoTributaria { get; protected set; }

        public decimal Outras { get; protected set; }

        public string TipoAtividadeRateioValorAdicionadoDIME { get; protected set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Starting point of the chain. Example: Criar().ComDiferidas(10m).ComOutras(2.5m) yields a
        /// record with Diferidas 10 and Outras 2.5. Suspensao and SubstituicaoTributaria stay at 0,
        /// and the text field stays null.
        /// </summary>
        public static Registro2190 Criar() { return new Registro2190(); }

        /// <summary>
        /// Copies the current values into a new instance. Each Com method calls it after assigning,
        /// so the returned object already holds the updated value.
        /// </summary>
        protected Registro2190 Build() { return new Registro2190(Diferidas, Suspensao, SubstituicaoTributaria, Outras, TipoAtividadeRateioValorAdicionadoDIME); }

        /// <summary>
        /// Assigns on the receiving instance before copying, so the receiver keeps the new value as
        /// well as the returned copy. Example: with a = Criar(), b = a.ComDiferidas(1m) and then c
        /// = a.ComOutras(2m) gives c Diferidas 1 and Outras 2, because the first call also changed
        /// a.
        /// </summary>
        public Registro2190 ComDiferidas(
            decimal diferidas
        )
        {
            Diferidas = diferidas;
            return Build();
        }
        public Registro2190 ComSuspensao(
            decimal suspensao
        )
        {
            Suspensao = suspensao;
            return Build();
        }
        public Registro2190 ComSubstituicaoTributaria(
            decimal substituicaotributaria
        )
        {
            SubstituicaoTributaria = substituicaotributaria;
            return Build();
        }
        public Registro2190 ComOutras(
            decimal outras
        )
        {
            Outras = outras;
            return Build();
        }
        /// <summary>
        /// Stores the text as given, including null. ObterLinha later passes it to
        /// FormatarAlfanumerico with argument 0.
        /// </summary>
        public Registro2190 ComTipoAtividadeRateioValorAdicionadoDIME(
            string tipoatividaderateiovaloradicionadodime
        )
        {
            TipoAtividadeRateioValorAdicionadoDIME = tipoatividaderateiovaloradicionadodime;
            return Build();
        }

        /// <summary>
        /// The order of the terms defines the line layout: Tipo, the four amounts through
        /// FormatarNumerico with argument 2, the text field through FormatarAlfanumerico with
        /// argument 0, then the delimiter. Reordering these terms changes the output layout.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarNumerico(Diferidas, 2) +
               Formatos.FormatarNumerico(Suspensao, 2) +
               Formatos.FormatarNumerico(SubstituicaoTributaria, 2) +
               Formatos.FormatarNumerico(Outras, 2) +
               Formatos.FormatarAlfanumerico(TipoAtividadeRateioValorAdicionadoDIME, 0) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }

    /// <summary>
    /// Record 2200 carries three decimal values and uses the same Criar, Com and Build chain as
    /// Registro2190.
    /// </summary>
    public class Registro2200 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// All three values start at 0 when an instance comes from Criar.
        /// </summary>
        private Registro2200() { }

        /// <summary>
        /// Reached only through Build. The three parameters share the decimal type, so their order
        /// must match the order Build uses.
        /// </summary>
        private Registro2200(decimal basecalculoicmssimplesnacional, decimal aliquotaicmssimplesnacional, decimal valoricmssimplesnacional)
        {
            BaseCalculoIcmsSimplesNacional = basecalculoicmssimplesnacional;
            AliquotaIcmsSimplesNacional = aliquotaicmssimplesnacional;
            ValorIcmsSimplesNacional = valoricmssimplesnacional;
        }

        #endregion Construtors

        #region Properties

        /// <summary>
        /// Constant record code, emitted first by ObterLinha and never copied by Build.
        /// </summary>
        public string Tipo { get { return "2200"; } }
      
        public decimal BaseCalculoIcmsSimplesNacional { get; protected set; }

        public decimal AliquotaIcmsSimplesNacional { get; protected set; }

        public decimal ValorIcmsSimplesNacional { get; protected set; }
        #endregion Properties

        #region Methods
        public static Registro2200 Criar() { return new Registro2200(); }

        /// <summary>
        /// Build and the constructor must list the three values in the same order. A swap would
        /// still compile because all are decimals, but it would store the values in the wrong
        /// properties.
        /// </summary>
        protected Registro2200 Build() { return new Registro2200(BaseCalculoIcmsSimplesNacional, AliquotaIcmsSimplesNacional, ValorIcmsSimplesNacional); }

        /// <summary>
        /// Each Com method here sets one value on the receiver and returns Build's copy. Call order
        /// among them does not matter because each touches a separate property.
        /// </summary>
        public Registro2200 ComBaseCalculoIcmsSimplesNacional(
            decimal basecalculoicmssimplesnacional
        )
        {
            BaseCalculoIcmsSimplesNacional = basecalculoicmssimplesnacional;
            return Build();
        }
        public Registro2200 ComAliquotaIcmsSimplesNacional(
            decimal aliquotaicmssimplesnacional
        )
        {
            AliquotaIcmsSimplesNacional = aliquotaicmssimplesnacional;
            return Build();
        }
        public Registro2200 ComValorIcmsSimplesNacional(
            decimal valoricmssimplesnacional
        )
        {
            ValorIcmsSimplesNacional = valoricmssimplesnacional;
            return Build();
        }

        /// <summary>
        /// Writes Tipo, then base, rate and value in that order, each amount via FormatarNumerico
        /// with 2, then the delimiter. Nothing is computed here: ValorIcmsSimplesNacional is
        /// emitted as set, not derived from the base and rate.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarNumerico(BaseCalculoIcmsSimplesNacional, 2) +
               Formatos.FormatarNumerico(AliquotaIcmsSimplesNacional, 2) +
               Formatos.FormatarNumerico(ValorIcmsSimplesNacional, 2) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }

    /// <summary>
    /// Record 2300 holds one entry's date, debit and credit account codes, amount, history code and
    /// description, user and branch code. It also holds two sequences of child records.
    /// </summary>
    public class Registro2300 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// Criar leaves DataLancamento at default(DateTime) and the ValorLancamento amount at 0.
        /// Every string property and both child sequences start as null.
        /// </summary>
        private Registro2300() { }

        /// <summary>
        /// The two sequence arguments are stored as the same references. A copy made by Build and
        /// its source therefore share the same child sequence objects rather than separate copies.
        /// </summary>
        private Registro2300(DateTime datalancamento, string contacontabildebito, string contacontabilcredito, decimal valorlancamento, string codigohistoricocontabil, string descricaohistoricocontabil, string usuario, string codigofilial, IEnumerable<Registro2310> registro2310, IEnumerable<Registro2330> registro2330)
        {
            DataLancamento = datalancamento;
            ContaContabilDebito = contacontabildebito;
            ContaContabilCredito = contacontabilcredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            this.Registro2310 = registro2310;
            this.Registro2330 = registro2330;
        }

        #endregion Construtors

        #region Properties

        /// <summary>
        /// Constant record code written first by ObterLinha.
        /// </summary>
        public string Tipo { get { return "2300"; } }
      
        public DateTime DataLancamento { get; protected set; }

        public string ContaContabilDebito { get; protected set; }

        public string ContaContabilCredito { get; protected set; }

        public decimal ValorLancamento { get; protected set; }

        public string CodigoHistoricoContabil { get; protected set; }

        public string DescricaoHistoricoContabil { get; protected set; }

        public string Usuario { get; protected set; }

        public string CodigoFilial { get; protected set; }

        /// <summary>
        /// These sequences are assigned only by ComRegistro2310, ComRegistro2330 or the constructor
        /// that Build calls.
        /// </summary>
        public IEnumerable<Registro2310> Registro2310 { get; protected set; }
        public IEnumerable<Registro2330> Registro2330 { get; protected set; }
        #endregion Properties

        #region Methods
        public static Registro2300 Criar() { return new Registro2300(); }

        /// <summary>
        /// Several of the ten arguments are adjacent strings. Their order must match the
        /// constructor's parameter order, or values land in the wrong properties without a compile
        /// error.
        /// </summary>
        protected Registro2300 Build() { return new Registro2300(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro2310, Registro2330); }

        /// <summary>
        /// The date given here is later written by ObterLinha through FormatarData with the pattern
        /// dd/MM/yyyy.
        /// </summary>
        public Registro2300 ComDataLancamento(
            DateTime datalancamento
        )
        {
            DataLancamento = datalancamento;
            return Build();
        }
        public Registro2300 ComContaContabilDebito(
            string contacontabildebito
        )
        {
            ContaContabilDebito = contacontabildebito;
            return Build();
        }
        public Registro2300 ComContaContabilCredito(
            string contacontabilcredito
        )
        {
            ContaContabilCredito = contacontabilcredito;
            return Build();
        }
        public Registro2300 ComValorLancamento(
            decimal valorlancamento
        )
        {
            ValorLancamento = valorlancamento;
            return Build();
        }
        public Registro2300 ComCodigoHistoricoContabil(
            string codigohistoricocontabil
        )
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }
        public Registro2300 ComDescricaoHistoricoContabil(
            string descricaohistoricocontabil
        )
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }
        public Registro2300 ComUsuario(
            string usuario
        )
        {
            Usuario = usuario;
            return Build();
        }
        public Registro2300 ComCodigoFilial(
            string codigofilial
        )
        {
            CodigoFilial = codigofilial;
            return Build();
        }

        /// <summary>
        /// Stores the given reference without copying or checking it. Passing null leaves the
        /// property null, and later changes to the passed sequence object are visible through this
        /// property.
        /// </summary>
        public Registro2300 ComRegistro2310(IEnumerable<Registro2310> registro2310)
        {
            this.Registro2310 = registro2310;
            return Build();
        }
        public Registro2300 ComRegistro2330(IEnumerable<Registro2330> registro2330)
        {
            this.Registro2330 = registro2330;
            return Build();
        }

        /// <summary>
        /// Builds the line from Tipo, DataLancamento via FormatarData with dd/MM/yyyy, the two
        /// account codes, the amount via FormatarNumerico with 2, then the history fields, user and
        /// branch, and finally the delimiter. Registro2310 and Registro2330 are not read here, so
        /// the line contains only this record's own fields.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarData(DataLancamento, "dd/MM/yyyy") +
               Formatos.FormatarAlfanumerico(ContaContabilDebito, 0) +
               Formatos.FormatarAlfanumerico(ContaContabilCredito, 0) +
               Formatos.FormatarNumerico(ValorLancamento, 2) +
               Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0) +
               Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0) +
               Formatos.FormatarAlfanumerico(Usuario, 0) +
               Formatos.FormatarAlfanumerico(CodigoFilial, 0) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }

    /// <summary>
    /// Record 2310 holds a debit and a credit cost-center code and an amount. Registro2300 keeps
    /// sequences of this type.
    /// </summary>
    public class Registro2310 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// Both codes start null and ValorRateio starts at 0.
        /// </summary>
        private Registro2310() { }

        /// <summary>
        /// Reached only through Build. Both string parameters come first, so their positions must
        /// match Build's argument order.
        /// </summary>
        private Registro2310(string codigocentrocustodebito, string codigocentrocustocredito, decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        #endregion Construtors

        #region Properties

        public string Tipo { get { return "2310"; } }
      
        public string CodigoCentroCustoDebito { get; protected set; }

        public string CodigoCentroCustoCredito { get; protected set; }

        public decimal ValorRateio { get; protected set; }
        #endregion Properties

        #region Methods
        public static Registro2310 Criar() { return new Registro2310(); }

        /// <summary>
        /// Passes the debit code before the credit code, matching the constructor's parameter
        /// order.
        /// </summary>
        protected Registro2310 Build() { return new Registro2310(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio); }

        public Registro2310 ComCodigoCentroCustoDebito(
            string codigocentrocustodebito
        )
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }
        public Registro2310 ComCodigoCentroCustoCredito(
            string codigocentrocustocredito
        )
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }
        /// <summary>
        /// Sets only the amount. No rule here ties it to the parent Registro2300's ValorLancamento.
        /// </summary>
        public Registro2310 ComValorRateio(
            decimal valorrateio
        )
        {
            ValorRateio = valorrateio;
            return Build();
        }

        /// <summary>
        /// Emits Tipo, the debit code, the credit code, then ValorRateio via FormatarNumerico with
        /// 2, followed by the delimiter.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) +
               Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) +
               Formatos.FormatarNumerico(ValorRateio, 2) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }

    /// <summary>
    /// Record 2330 pairs an item code with one decimal value. Registro2300 keeps sequences of this
    /// type.
    /// </summary>
    public class Registro2330 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// CodigoItem starts null and Valor starts at 0.
        /// </summary>
        private Registro2330() { }

        private Registro2330(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        #endregion Construtors

        #region Properties

        public string Tipo { get { return "2330"; } }
      
        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }
        #endregion Properties

        #region Methods
        public static Registro2330 Criar() { return new Registro2330(); }

        /// <summary>
        /// Copies both values into a fresh instance. The Com methods return this copy after
        /// assigning on the receiver.
        /// </summary>
        protected Registro2330 Build() { return new Registro2330(CodigoItem, Valor); }

        public Registro2330 ComCodigoItem(
            string codigoitem
        )
        {
            CodigoItem = codigoitem;
            return Build();
        }
        public Registro2330 ComValor(
            decimal valor
        )
        {
            Valor = valor;
            return Build();
        }

        /// <summary>
        /// Emits Tipo, the item code through FormatarAlfanumerico with 0, the value through
        /// FormatarNumerico with 2, then the delimiter.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarAlfanumerico(CodigoItem, 0) +
               Formatos.FormatarNumerico(Valor, 2) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }

    /// <summary>
    /// Record 2500 holds a due date, a total value, eighteen further decimal rates and amounts, and
    /// a title number.
    /// </summary>
    public class Registro2500 : IRegistro
    {
        #region Construtors

        /// <summary>
        /// Criar leaves Vencimento at default(DateTime), all nineteen decimals at 0 and
        /// NumeroTitulo null.
        /// </summary>
        private Registro2500() { }

        /// <summary>
        /// Takes 21 values: the due date, nineteen decimals and the title number. Nineteen of the
        /// parameters are adjacent decimals, so an order mismatch with Build compiles silently and
        /// shifts values between properties.
        /// </summary>
        private Registro2500(DateTime vencimento, decimal valor, decimal aliquotacrf, decimal valorcrf, decimal valorirrf, decimal valorissretido, decimal valorinssretido, decimal aliquotapiscosirf, decimal valorpiscosirf, decimal aliquotacofinscosirf, decimal valorcofinscosirf, decimal aliquotacsllcosirf, decimal valorcsllcosirf, decimal aliquotairpjcosirf, decimal valorirpjcosirf, decimal valorirrfp, decimal valorpisretido, decimal valorcofinsretido, decimal valorcsocretido, decimal valorfunrural, string numerotitulo)
        {
            Vencimento = vencimento;
            Valor = valor;
            AliquotaCRF = aliquotacrf;
            ValorCRF = valorcrf;
            ValorIrrf = valorirrf;
            ValorIssRetido = valorissretido;
            ValorInssRetido = valorinssretido;
            AliquotaPisCosirf = aliquotapiscosirf;
            ValorPisCosirf = valorpiscosirf;
            AliquotaCofinsCosirf = aliquotacofinscosirf;
            ValorCofinsCosirf = valorcofinscosirf;
            AliquotaCsllCosirf = aliquotacsllcosirf;
            ValorCsllCosirf = valorcsllcosirf;
            AliquotaIrpjCosirf = aliquotairpjcosirf;
            ValorIrpjCosirf = valorirpjcosirf;
            ValorIrrfp = valorirrfp;
            ValorPisRetido = valorpisretido;
            ValorCofinsRetido = valorcofinsretido;
            ValorCSOCRetido = valorcsocretido;
            ValorFunrural = valorfunrural;
            NumeroTitulo = numerotitulo;
        }

        #endregion Construtors

        #region Properties

        /// <summary>
        /// Constant record code written first by ObterLinha.
        /// </summary>
        public string Tipo { get { return "2500"; } }
      
        public DateTime Vencimento { get; protected set; }

        public decimal Valor { get; protected set; }

        /// <summary>
        /// The rates and amounts are stored independently. No member of this class derives any
        /// amount from a rate and Valor, so callers must supply each one.
        /// </summary>
        public decimal AliquotaCRF { get; protected set; }

        public decimal ValorCRF { get; protected set; }

        public decimal ValorIrrf { get; protected set; }

        public decimal ValorIssRetido { get; protected set; }

        public decimal ValorInssRetido { get; protected set; }

        public decimal AliquotaPisCosirf { get; protected set; }

        public decimal ValorPisCosirf { get; protected set; }

        public decimal AliquotaCofinsCosirf { get; protected set; }

        public decimal ValorCofinsCosirf { get; protected set; }

        public decimal AliquotaCsllCosirf { get; protected set; }

        public decimal ValorCsllCosirf { get; protected set; }

        public decimal AliquotaIrpjCosirf { get; protected set; }

        public decimal ValorIrpjCosirf { get; protected set; }

        public decimal ValorIrrfp { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorCSOCRetido { get; protected set; }

        public decimal ValorFunrural { get; protected set; }

        public string NumeroTitulo { get; protected set; }
        #endregion Properties

        #region Methods
        public static Registro2500 Criar() { return new Registro2500(); }

        /// <summary>
        /// The argument order here must match the constructor exactly. Adding a field requires
        /// changing the constructor, this call, a new Com method and ObterLinha together.
        /// </summary>
        protected Registro2500 Build() { return new Registro2500(Vencimento, Valor, AliquotaCRF, ValorCRF, ValorIrrf, ValorIssRetido, ValorInssRetido, AliquotaPisCosirf, ValorPisCosirf, AliquotaCofinsCosirf, ValorCofinsCosirf, AliquotaCsllCosirf, ValorCsllCosirf, AliquotaIrpjCosirf, ValorIrpjCosirf, ValorIrrfp, ValorPisRetido, ValorCofinsRetido, ValorCSOCRetido, ValorFunrural, NumeroTitulo); }

        /// <summary>
        /// Like every Com method, it assigns on the receiver first and then returns Build's copy.
        /// Both objects end up holding the new due date.
        /// </summary>
        public Registro2500 ComVencimento(
            DateTime vencimento
        )
        {
            Vencimento = vencimento;
            return Build();
        }
        public Registro2500 ComValor(
            decimal valor
        )
        {
            Valor = valor;
            return Build();
        }
        public Registro2500 ComAliquotaCRF(
            decimal aliquotacrf
        )
        {
            AliquotaCRF = aliquotacrf;
            return Build();
        }
        public Registro2500 ComValorCRF(
            decimal valorcrf
        )
        {
            ValorCRF = valorcrf;
            return Build();
        }
        public Registro2500 ComValorIrrf(
            decimal valorirrf
        )
        {
            ValorIrrf = valorirrf;
            return Build();
        }
        public Registro2500 ComValorIssRetido(
            decimal valorissretido
        )
        {
            ValorIssRetido = valorissretido;
            return Build();
        }
        public Registro2500 ComValorInssRetido(
            decimal valorinssretido
        )
        {
            ValorInssRetido = valorinssretido;
            return Build();
        }
        public Registro2500 ComAliquotaPisCosirf(
            decimal aliquotapiscosirf
        )
        {
            AliquotaPisCosirf = aliquotapiscosirf;
            return Build();
        }
        public Registro2500 ComValorPisCosirf(
            decimal valorpiscosirf
        )
        {
            ValorPisCosirf = valorpiscosirf;
            return Build();
        }
        public Registro2500 ComAliquotaCofinsCosirf(
            decimal aliquotacofinscosirf
        )
        {
            AliquotaCofinsCosirf = aliquotacofinscosirf;
            return Build();
        }
        public Registro2500 ComValorCofinsCosirf(
            decimal valorcofinscosirf
        )
        {
            ValorCofinsCosirf = valorcofinscosirf;
            return Build();
        }
        public Registro2500 ComAliquotaCsllCosirf(
            decimal aliquotacsllcosirf
        )
        {
            AliquotaCsllCosirf = aliquotacsllcosirf;
            return Build();
        }
        public Registro2500 ComValorCsllCosirf(
            decimal valorcsllcosirf
        )
        {
            ValorCsllCosirf = valorcsllcosirf;
            return Build();
        }
        public Registro2500 ComAliquotaIrpjCosirf(
            decimal aliquotairpjcosirf
        )
        {
            AliquotaIrpjCosirf = aliquotairpjcosirf;
            return Build();
        }
        public Registro2500 ComValorIrpjCosirf(
            decimal valorirpjcosirf
        )
        {
            ValorIrpjCosirf = valorirpjcosirf;
            return Build();
        }
        public Registro2500 ComValorIrrfp(
            decimal valorirrfp
        )
        {
            ValorIrrfp = valorirrfp;
            return Build();
        }
        public Registro2500 ComValorPisRetido(
            decimal valorpisretido
        )
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }
        public Registro2500 ComValorCofinsRetido(
            decimal valorcofinsretido
        )
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }
        public Registro2500 ComValorCSOCRetido(
            decimal valorcsocretido
        )
        {
            ValorCSOCRetido = valorcsocretido;
            return Build();
        }
        public Registro2500 ComValorFunrural(
            decimal valorfunrural
        )
        {
            ValorFunrural = valorfunrural;
            return Build();
        }
        /// <summary>
        /// The title number is the only text field and is written last before the delimiter.
        /// </summary>
        public Registro2500 ComNumeroTitulo(
            string numerotitulo
        )
        {
            NumeroTitulo = numerotitulo;
            return Build();
        }

        /// <summary>
        /// Emits Tipo, then Vencimento via FormatarData with dd/MM/yyyy, then the nineteen decimals
        /// in declaration order via FormatarNumerico with 2. NumeroTitulo follows via
        /// FormatarAlfanumerico with 0, then the delimiter. The term order fixes each field's
        /// position in the line.
        /// </summary>
        public string ObterLinha()
        {
            return
               Formatos.FormatarAlfanumerico(Tipo, 0) +
               Formatos.FormatarData(Vencimento, "dd/MM/yyyy") +
               Formatos.FormatarNumerico(Valor, 2) +
               Formatos.FormatarNumerico(AliquotaCRF, 2) +
               Formatos.FormatarNumerico(ValorCRF, 2) +
               Formatos.FormatarNumerico(ValorIrrf, 2) +
               Formatos.FormatarNumerico(ValorIssRetido, 2) +
               Formatos.FormatarNumerico(ValorInssRetido, 2) +
               Formatos.FormatarNumerico(AliquotaPisCosirf, 2) +
               Formatos.FormatarNumerico(ValorPisCosirf, 2) +
               Formatos.FormatarNumerico(AliquotaCofinsCosirf, 2) +
               Formatos.FormatarNumerico(ValorCofinsCosirf, 2) +
               Formatos.FormatarNumerico(AliquotaCsllCosirf, 2) +
               Formatos.FormatarNumerico(ValorCsllCosirf, 2) +
               Formatos.FormatarNumerico(AliquotaIrpjCosirf, 2) +
               Formatos.FormatarNumerico(ValorIrpjCosirf, 2) +
               Formatos.FormatarNumerico(ValorIrrfp, 2) +
               Formatos.FormatarNumerico(ValorPisRetido, 2) +
               Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
               Formatos.FormatarNumerico(ValorCSOCRetido, 2) +
               Formatos.FormatarNumerico(ValorFunrural, 2) +
               Formatos.FormatarAlfanumerico(NumeroTitulo, 0) +
               Formatos.Delimitador;
        }

        #endregion Methods
    }
}
