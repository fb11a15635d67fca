/*
 * Holds the values of one "63A" record and turns them into one text line. Criar hands out an empty
 * instance. Each Com* method writes one value onto the instance it is called on and then returns a
 * fresh copy made by Build, so a fluent chain carries forward every value set so far. ObterLinha
 * reads the properties in a fixed order and joins the record type with each value passed through a
 * Formatos call that has its own size arguments. Values never set keep the language defaults, null
 * for strings and zero for numbers, and reach ObterLinha as such.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Atributos do Registro de ICMS ST Gia-Rs
    /// </summary>
    public class Registro63A : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so outside code can get an empty record only through Criar, with every property
        /// at its default.
        /// </summary>
        private Registro63A()
        { }
        /// <summary>
        /// Only Build calls this, passing every property in the same order as the property list
        /// below. Adding a field means changing this signature, the assignments, the argument list
        /// in Build and the chain in ObterLinha together, or the new value is lost on the next copy
        /// or never written.
        /// </summary>
        private Registro63A(string chaveeletronicaretencao
            , string cnpjparticipanteretencao
            , string inscricaoestadualparticipante
            , string serienferetencao
            , long numeronferetencao
            , int itemnferetencao
            , string documentoarrecadacao
            , string numerodocumentoarrecadacao
            , decimal valorunitarioquebrast
            , decimal icmsstbasecalculoretido
            , decimal icmsstvalorretido
            , string unidadedocumentoentrada
            , decimal valordocumentoentrada
            , int cfopdocumentoentrada
            , decimal baseicmsoperacaopropria
            , decimal aliquotaicmsdocumentoentrada
            , decimal valoricmsoperacaopropria
            , decimal basestdocumentoentrada
            , decimal basestintegdocumentoentrada
            , decimal aliquotastdocumentoentrada
            , decimal aliquotastefetivadocumentoentrada
            , decimal valorstdocumentoentdec
            )
        {
            // Plain copies with no checks or trimming; any cleanup of a value is left to the
            // Formatos calls in ObterLinha.
            this.ChaveEletronicaRetencao = chaveeletronicaretencao;
            this.CnpjParticipanteRetencao = cnpjparticipanteretencao;
            this.InscricaoEstadualParticipante = inscricaoestadualparticipante;
            this.SerieNfeRetencao = serienferetencao;
            this.NumeroNfeRetencao = numeronferetencao;
            this.ItemNfeRetencao = itemnferetencao;
            this.DocumentoArrecadacao = documentoarrecadacao;
            this.NumeroDocumentoArrecadacao = numerodocumentoarrecadacao;
            this.ValorUnitarioQuebraSt = valorunitarioquebrast;
            this.IcmsStBaseCalculoRetido = icmsstbasecalculoretido;
            this.IcmsStValorRetido = icmsstvalorretido;
            this.UnidadeDocumentoEntrada = unidadedocumentoentrada;
            this.ValorDocumentoEntrada = valordocumentoentrada;
            this.CfopDocumentoEntrada = cfopdocumentoentrada;
            this.BaseIcmsOperacaoPropria = baseicmsoperacaopropria;
            this.AliquotaIcmsDocumentoEntrada = aliquotaicmsdocumentoentrada;
            this.ValorIcmsOperacaoPropria = valoricmsoperacaopropria;
            this.BaseStDocumentoEntrada = basestdocumentoentrada;
            this.BaseStIntegDocumentoEntrada = basestintegdocumentoentrada;
            this.AliquotaStDocumentoEntrada = aliquotastdocumentoentrada;
            this.AliquotaStEfetivaDocumentoEntrada = aliquotastefetivadocumentoentrada;
            this.ValorStDocumentoEntDec = valorstdocumentoentdec;
        }

        /// <summary>
        /// Fixed record type. It is the first text of every line ObterLinha produces and is written
        /// before the first field with no formatting applied.
        /// </summary>
        public string Tipo => "63A";
        /// <summary>
        /// Setters are protected, so callers read these values but set them only through the Com*
        /// methods, each of which also produces a new instance.
        /// </summary>
        public string ChaveEletronicaRetencao { get; protected set; }
        public string CnpjParticipanteRetencao { get; protected set; }
        public string InscricaoEstadualParticipante { get; protected set; }
        public string SerieNfeRetencao { get; protected set; }
        public long NumeroNfeRetencao { get; protected set; }
        public int ItemNfeRetencao { get; protected set; }
        public string DocumentoArrecadacao { get; protected set; }
        public string NumeroDocumentoArrecadacao { get; protected set; }
        public decimal ValorUnitarioQuebraSt { get; protected set; }
        public decimal IcmsStBaseCalculoRetido { get; protected set; }
        public decimal IcmsStValorRetido { get; protected set; }
        public string UnidadeDocumentoEntrada { get; protected set; }
        public decimal ValorDocumentoEntrada { get; protected set; }
        public int CfopDocumentoEntrada { get; protected set; }
        public decimal BaseIcmsOperacaoPropria { get; protected set; }
        public decimal AliquotaIcmsDocumentoEntrada { get; protected set; }
        public decimal ValorIcmsOperacaoPropria { get; protected set; }
        public decimal BaseStDocumentoEntrada { get; protected set; }
        public decimal BaseStIntegDocumentoEntrada { get; protected set; }
        public decimal AliquotaStDocumentoEntrada { get; protected set; }
        public decimal AliquotaStEfetivaDocumentoEntrada { get; protected set; }
        public decimal ValorStDocumentoEntDec { get; protected set; }

        /// <summary>
        /// Start of the fluent chain. For example,
        /// Criar().ComSerieNfeRetencao("1").ComItemNfeRetencao(3) yields a record with only those
        /// two values set and everything else null or zero.
        /// </summary>
        public static Registro63A Criar()
        {
            return new Registro63A();
        }

        /// <summary>
        /// Copies all 22 data properties into a new instance through the private constructor; Tipo
        /// is not copied because it is constant. The copy is independent of the receiver
        /// afterwards, so later Com* calls on the copy do not change the instance Build was called
        /// on.
        /// </summary>
        protected Registro63A Build()
        {
            return new Registro63A(this.ChaveEletronicaRetencao
                , this.CnpjParticipanteRetencao
                , this.InscricaoEstadualParticipante
                , this.SerieNfeRetencao
                , this.NumeroNfeRetencao
                , this.ItemNfeRetencao
                , this.DocumentoArrecadacao
                , this.NumeroDocumentoArrecadacao
                , this.ValorUnitarioQuebraSt
                , this.IcmsStBaseCalculoRetido
                , this.IcmsStValorRetido
                , this.UnidadeDocumentoEntrada
                , this.ValorDocumentoEntrada
                , this.CfopDocumentoEntrada
                , this.BaseIcmsOperacaoPropria
                , this.AliquotaIcmsDocumentoEntrada
                , this.ValorIcmsOperacaoPropria
                , this.BaseStDocumentoEntrada
                , this.BaseStIntegDocumentoEntrada
                , this.AliquotaStDocumentoEntrada
                , this.AliquotaStEfetivaDocumentoEntrada
                , this.ValorStDocumentoEntDec
                );
        }

        /// <summary>
        /// Trace of a chain: on empty instance A, ComChaveEletronicaRetencao("x") sets the key on A
        /// and returns B holding "x". Then ComCfopDocumentoEntrada(1234) on B sets the CFOP on B
        /// and returns C holding both "x" and 1234. A and B are changed as well, so hold on to the
        /// last returned instance.
        /// </summary>
        public Registro63A ComChaveEletronicaRetencao(string chaveeletronicaretencao)
        {
            this.ChaveEletronicaRetencao = chaveeletronicaretencao;
            return this.Build();
        }
        public Registro63A ComCnpjParticipanteRetencao(string cnpjparticipanteretencao)
        {
            this.CnpjParticipanteRetencao = cnpjparticipanteretencao;
            return this.Build();
        }
        public Registro63A ComInscricaoEstadualParticipante(string inscricaoestadualparticipante)
        {
            this.InscricaoEstadualParticipante = inscricaoestadualparticipante;
            return this.Build();
        }
        public Registro63A ComSerieNfeRetencao(string serienferetencao)
        {
            this.SerieNfeRetencao = serienferetencao;
            return this.Build();
        }
        /// <summary>
        /// The only long property, so large note numbers fit; ObterLinha still passes it to
        /// FormatarNumerico, like the int fields.
        /// </summary>
        public Registro63A ComNumeroNfeRetencao(long numeronferetencao)
        {
            this.NumeroNfeRetencao = numeronferetencao;
            return this.Build();
        }
        /// <summary>
        /// Kept as int, so it reaches ObterLinha through the same FormatarNumerico call as the
        /// other whole-number fields.
        /// </summary>
        public Registro63A ComItemNfeRetencao(int itemnferetencao)
        {
            this.ItemNfeRetencao = itemnferetencao;
            return this.Build();
        }
        public Registro63A ComDocumentoArrecadacao(string documentoarrecadacao)
        {
            this.DocumentoArrecadacao = documentoarrecadacao;
            return this.Build();
        }
        public Registro63A ComNumeroDocumentoArrecadacao(string numerodocumentoarrecadacao)
        {
            this.NumeroDocumentoArrecadacao = numerodocumentoarrecadacao;
            return this.Build();
        }
        /// <summary>
        /// In ObterLinha this amount is the only one formatted with 3 as its second argument; the
        /// other decimal amounts use 2.
        /// </summary>
        public Registro63A ComValorUnitarioQuebraSt(decimal valorunitarioquebrast)
        {
            this.ValorUnitarioQuebraSt = valorunitarioquebrast;
            return this.Build();
        }
        public Registro63A ComIcmsStBaseCalculoRetido(decimal icmsstbasecalculoretido)
        {
            this.IcmsStBaseCalculoRetido = icmsstbasecalculoretido;
            return this.Build();
        }
        public Registro63A ComIcmsStValorRetido(decimal icmsstvalorretido)
        {
            this.IcmsStValorRetido = icmsstvalorretido;
            return this.Build();
        }
        public Registro63A ComUnidadeDocumentoEntrada(string unidadedocumentoentrada)
        {
            this.UnidadeDocumentoEntrada = unidadedocumentoentrada;
            return this.Build();
        }
        public Registro63A ComValorDocumentoEntrada(decimal valordocumentoentrada)
        {
            this.ValorDocumentoEntrada = valordocumentoentrada;
            return this.Build();
        }
        /// <summary>
        /// Stored as int, so any leading zeros in the source code do not survive into the line.
        /// </summary>
        public Registro63A ComCfopDocumentoEntrada(int cfopdocumentoentrada)
        {
            this.CfopDocumentoEntrada = cfopdocumentoentrada;
            return this.Build();
        }
        public Registro63A ComBaseIcmsOperacaoPropria(decimal baseicmsoperacaopropria)
        {
            this.BaseIcmsOperacaoPropria = baseicmsoperacaopropria;
            return this.Build();
        }
        public Registro63A ComAliquotaIcmsDocumentoEntrada(decimal aliquotaicmsdocumentoentrada)
        {
            this.AliquotaIcmsDocumentoEntrada = aliquotaicmsdocumentoentrada;
            return this.Build();
        }
        public Registro63A ComValorIcmsOperacaoPropria(decimal valoricmsoperacaopropria)
        {
            this.ValorIcmsOperacaoPropria = valoricmsoperacaopropria;
            return this.Build();
        }
        public Registro63A ComBaseStDocumentoEntrada(decimal basestdocumentoentrada)
        {
            this.BaseStDocumentoEntrada = basestdocumentoentrada;
            return this.Build();
        }
        public Registro63A ComBaseStIntegDocumentoEntrada(decimal basestintegdocumentoentrada)
        {
            this.BaseStIntegDocumentoEntrada = basestintegdocumentoentrada;
            return this.Build();
        }
        public Registro63A ComAliquotaStDocumentoEntrada(decimal aliquotastdocumentoentrada)
        {
            this.AliquotaStDocumentoEntrada = aliquotastdocumentoentrada;
            return this.Build();
        }
        /// <summary>
        /// Formatted in ObterLinha with the same arguments (2, 4) as AliquotaStDocumentoEntrada,
        /// unlike the amounts, which use (2, 12).
        /// </summary>
        public Registro63A ComAliquotaStEfetivaDocumentoEntrada(decimal aliquotastefetivadocumentoentrada)
        {
            this.AliquotaStEfetivaDocumentoEntrada = aliquotastefetivadocumentoentrada;
            return this.Build();
        }
        public Registro63A ComValorStDocumentoEntDec(decimal valorstdocumentoentdec)
        {
            this.ValorStDocumentoEntDec = valorstdocumentoentdec;
            return this.Build();
        }

        /// <summary>
        /// Reads the current properties without changing them. Call it on the last instance
        /// returned by the chain; an earlier instance lacks any value set after it was copied.
        /// </summary>
        public string ObterLinha()
        {
            // The order of these calls is the field order of the line, so reordering them or
            // adding a field here moves every later field. Each field keeps its own size
            // arguments, and the final empty alphanumeric call with size 9 adds one last field
            // that is always empty.
            return string.Empty
                    + this.Tipo
                    + Formatos.FormatarAlfanumerico(this.ChaveEletronicaRetencao, 44)
                    + Formatos.FormatarAlfanumerico(this.CnpjParticipanteRetencao, 14)
                    + Formatos.FormatarAlfanumerico(this.InscricaoEstadualParticipante, 12)
                    + Formatos.FormatarAlfanumerico(this.SerieNfeRetencao, 10)
                    + Formatos.FormatarNumerico(this.NumeroNfeRetencao, 9)
                    + Formatos.FormatarNumerico(this.ItemNfeRetencao, 4)
                    + Formatos.FormatarAlfanumerico(this.DocumentoArrecadacao, 1)
                    + Formatos.FormatarAlfanumerico(this.NumeroDocumentoArrecadacao, 20)
                    + Formatos.FormatarNumerico(this.ValorUnitarioQuebraSt, 3, 12)
                    + Formatos.FormatarNumerico(this.IcmsStBaseCalculoRetido, 2, 12)
                    + Formatos.FormatarNumerico(this.IcmsStValorRetido, 2, 12)
                    + Formatos.FormatarAlfanumerico(this.UnidadeDocumentoEntrada, 10)
                    + Formatos.FormatarNumerico(this.ValorDocumentoEntrada, 2, 12)
                    + Formatos.FormatarNumerico(this.CfopDocumentoEntrada, 4)
                    + Formatos.FormatarNumerico(this.BaseIcmsOperacaoPropria, 2, 12)
                    + Formatos.FormatarNumerico(this.AliquotaIcmsDocumentoEntrada, 2, 12)
                    + Formatos.FormatarNumerico(this.ValorIcmsOperacaoPropria, 2, 12)
                    + Formatos.FormatarNumerico(this.BaseStDocumentoEntrada, 2, 12)
                    + Formatos.FormatarNumerico(this.BaseStIntegDocumentoEntrada, 2, 12)
                    + Formatos.FormatarNumerico(this.AliquotaStDocumentoEntrada, 2, 4)
                    + Formatos.FormatarNumerico(this.AliquotaStEfetivaDocumentoEntrada, 2, 4)
                    + Formatos.FormatarNumerico(this.ValorStDocumentoEntDec, 2, 12)
                    + Formatos.FormatarAlfanumerico("", 9);
        }
    }
}
