/*
 * Builds one fixed-width text line for record type "63", holding ICMS substitution amounts,
 * last-entry document data and unit values for an item, plus an optional Registro63A reference. It
 * uses the same chained pattern as Registro62. Criar returns a default instance, and each Com
 * method sets its value on the current instance and returns a Build copy with all values so far.
 * ObterLinha then joins the fields in a fixed order through Formatos. A Registro62 carries an
 * instance of this type through its Registro63 property, set by Registro62.ComRegistro63.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and Build.
    /// </summary>
    public class Registro63 :IRegistro
    {

        /// <summary>
        /// Leaves numbers at zero, strings and Registro63A null, and DataUltimaEntrada at
        /// default(DateTime). That default is what FormatarDataDDMMAAAA receives when
        /// ComDataUltimaEntrada is never called.
        /// </summary>
        private Registro63()
        {
        }

        /// <summary>
        /// Parameters arrive in the exact order Build passes them. A new field must be added here,
        /// in the assignments and in Build at matching positions.
        /// </summary>
        private Registro63(decimal basecalculostorigemdestinointerestadual,decimal icmsstrepassarreduzir,decimal icmsstcomplementarufdestino,decimal basecalculoretencaoremessapromovidaporsubstituidotributario,decimal icmsretidoremessapromovidaporsubstituidointermediario,int codigomodelodocumentoultimaentradapararessarcimentoicms,long numerodocumento,string serie,DateTime dataultimaentrada,string cnpjemitente,decimal quantidadeitem,decimal valorunitario,decimal valorunitariobaseimposto,string chaveeletronica,int numeroitem,decimal baseunitariaue,decimal aliquotaicmsue,decimal valorunitariolimiteue,decimal valorunitarioue,decimal aliquotastultimaentrada,decimal valorunitarioressarcimento,string responsavelretencao,string motivoressarcimento,Registro63A registro63a)
        {
            BaseCalculoStOrigemDestinoInterestadual = basecalculostorigemdestinointerestadual;
            IcmsStRepassarReduzir = icmsstrepassarreduzir;
            IcmsStComplementarUfDestino = icmsstcomplementarufdestino;
            BaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario = basecalculoretencaoremessapromovidaporsubstituidotributario;
            IcmsRetidoRemessaPromovidaPorSubstituidoIntermediario = icmsretidoremessapromovidaporsubstituidointermediario;
            CodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms = codigomodelodocumentoultimaentradapararessarcimentoicms;
            NumeroDocumento = numerodocumento;
            Serie = serie;
            DataUltimaEntrada = dataultimaentrada;
            CnpjEmitente = cnpjemitente;
            QuantidadeItem = quantidadeitem;
            ValorUnitario = valorunitario;
            ValorUnitarioBaseImposto = valorunitariobaseimposto;
            ChaveEletronica = chaveeletronica;
            NumeroItem = numeroitem;
            BaseUnitariaUe = baseunitariaue;
            AliquotaIcmsUe = aliquotaicmsue;
            ValorUnitarioLimiteUe = valorunitariolimiteue;
            ValorUnitarioUe = valorunitarioue;
            AliquotaStUltimaEntrada = aliquotastultimaentrada;
            ValorUnitarioRessarcimento = valorunitarioressarcimento;
            ResponsavelRetencao = responsavelretencao;
            MotivoRessarcimento = motivoressarcimento;
            Registro63A = registro63a;
        }

        /// <summary>
        /// Constant code that starts every line this record produces.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "63";
            }
        }

        public decimal BaseCalculoStOrigemDestinoInterestadual { get; protected set; }

        public decimal IcmsStRepassarReduzir { get; protected set; }

        public decimal IcmsStComplementarUfDestino { get; protected set; }

        public decimal BaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario { get; protected set; }

        public decimal IcmsRetidoRemessaPromovidaPorSubstituidoIntermediario { get; protected set; }

        public int CodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms { get; protected set; }

        /// <summary>
        /// A long, unlike the int fields, and ObterLinha formats it with the single numeric
        /// argument 9.
        /// </summary>
        public long NumeroDocumento { get; protected set; }

        public string Serie { get; protected set; }

        /// <summary>
        /// The only date field; ObterLinha sends it to FormatarDataDDMMAAAA rather than to a
        /// numeric or text formatter.
        /// </summary>
        public DateTime DataUltimaEntrada { get; protected set; }

        public string CnpjEmitente { get; protected set; }

        public decimal QuantidadeItem { get; protected set; }

        public decimal ValorUnitario { get; protected set; }

        public decimal ValorUnitarioBaseImposto { get; protected set; }

        /// <summary>
        /// Written with argument 44, the largest width argument in this line.
        /// </summary>
        public string ChaveEletronica { get; protected set; }

        public int NumeroItem { get; protected set; }

        public decimal BaseUnitariaUe { get; protected set; }

        public decimal AliquotaIcmsUe { get; protected set; }

        public decimal ValorUnitarioLimiteUe { get; protected set; }

        public decimal ValorUnitarioUe { get; protected set; }

        public decimal AliquotaStUltimaEntrada { get; protected set; }

        public decimal ValorUnitarioRessarcimento { get; protected set; }

        public string ResponsavelRetencao { get; protected set; }

        public string MotivoRessarcimento { get; protected set; }

        /// <summary>
        /// Build passes this reference unchanged into each copy, so all instances in a chain point
        /// to the same Registro63A, and ObterLinha does not render it.
        /// </summary>
        public Registro63A Registro63A { get; protected set; }

        /// <summary>
        /// Starts a chain from a blank instance.
        /// </summary>
        public static Registro63 Criar()
        {
            return new Registro63();
        }

        /// <summary>
        /// Copies every current value into a new instance. The receiver keeps the change made by
        /// the calling Com method, so both the receiver and the returned copy hold the same values
        /// afterwards.
        /// </summary>
        protected Registro63 Build()
        {
            return new Registro63(BaseCalculoStOrigemDestinoInterestadual,IcmsStRepassarReduzir,IcmsStComplementarUfDestino,BaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario,IcmsRetidoRemessaPromovidaPorSubstituidoIntermediario,CodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms,NumeroDocumento,Serie,DataUltimaEntrada,CnpjEmitente,QuantidadeItem,ValorUnitario,ValorUnitarioBaseImposto,ChaveEletronica,NumeroItem,BaseUnitariaUe,AliquotaIcmsUe,ValorUnitarioLimiteUe,ValorUnitarioUe,AliquotaStUltimaEntrada,ValorUnitarioRessarcimento,ResponsavelRetencao,MotivoRessarcimento,Registro63A);
        }

        /// <summary>
        /// Same pattern as every setter here: with r = Criar(), r.ComNumeroItem(1) sets
        /// r.NumeroItem to 1 and returns a new copy with NumeroItem 1 and all other current values.
        /// </summary>
        public Registro63 ComBaseCalculoStOrigemDestinoInterestadual(decimal basecalculostorigemdestinointerestadual)
        {
            BaseCalculoStOrigemDestinoInterestadual = basecalculostorigemdestinointerestadual;
            return Build();
        }

        public Registro63 ComIcmsStRepassarReduzir(decimal icmsstrepassarreduzir)
        {
            IcmsStRepassarReduzir = icmsstrepassarreduzir;
            return Build();
        }

        public Registro63 ComIcmsStComplementarUfDestino(decimal icmsstcomplementarufdestino)
        {
            IcmsStComplementarUfDestino = icmsstcomplementarufdestino;
            return Build();
        }

        public Registro63 ComBaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario(decimal basecalculoretencaoremessapromovidaporsubstituidotributario)
        {
            BaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario = basecalculoretencaoremessapromovidaporsubstituidotributario;
            return Build();
        }

        public Registro63 ComIcmsRetidoRemessaPromovidaPorSubstituidoIntermediario(decimal icmsretidoremessapromovidaporsubstituidointermediario)
        {
            IcmsRetidoRemessaPromovidaPorSubstituidoIntermediario = icmsretidoremessapromovidaporsubstituidointermediario;
            return Build();
        }

        public Registro63 ComCodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms(int codigomodelodocumentoultimaentradapararessarcimentoicms)
        {
            CodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms = codigomodelodocumentoultimaentradapararessarcimentoicms;
            return Build();
        }

        public Registro63 ComNumeroDocumento(long numerodocumento)
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }

        public Registro63 ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        /// <summary>
        /// If this is never called in the chain, the line is built from default(DateTime) rather
        /// than from an entry date.
        /// </summary>
        public Registro63 ComDataUltimaEntrada(DateTime dataultimaentrada)
        {
            DataUltimaEntrada = dataultimaentrada;
            return Build();
        }

        public Registro63 ComCnpjEmitente(string cnpjemitente)
        {
            CnpjEmitente = cnpjemitente;
            return Build();
        }

        public Registro63 ComQuantidadeItem(decimal quantidadeitem)
        {
            QuantidadeItem = quantidadeitem;
            return Build();
        }

        public Registro63 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro63 ComValorUnitarioBaseImposto(decimal valorunitariobaseimposto)
        {
            ValorUnitarioBaseImposto = valorunitariobaseimposto;
            return Build();
        }

        public Registro63 ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Registro63 ComNumeroItem(int numeroitem)
        {
            NumeroItem = numeroitem;
            return Build();
        }

        public Registro63 ComBaseUnitariaUe(decimal baseunitariaue)
        {
            BaseUnitariaUe = baseunitariaue;
            return Build();
        }

        public Registro63 ComAliquotaIcmsUe(decimal aliquotaicmsue)
        {
            AliquotaIcmsUe = aliquotaicmsue;
            return Build();
        }

        public Registro63 ComValorUnitarioLimiteUe(decimal valorunitariolimiteue)
        {
            ValorUnitarioLimiteUe = valorunitariolimiteue;
            return Build();
        }

        public Registro63 ComValorUnitarioUe(decimal valorunitarioue)
        {
            ValorUnitarioUe = valorunitarioue;
            return Build();
        }

        public Registro63 ComAliquotaStUltimaEntrada(decimal aliquotastultimaentrada)
        {
            AliquotaStUltimaEntrada = aliquotastultimaentrada;
            return Build();
        }

        public Registro63 ComValorUnitarioRessarcimento(decimal valorunitarioressarcimento)
        {
            ValorUnitarioRessarcimento = valorunitarioressarcimento;
            return Build();
        }

        public Registro63 ComResponsavelRetencao(string responsavelretencao)
        {
            ResponsavelRetencao = responsavelretencao;
            return Build();
        }

        public Registro63 ComMotivoRessarcimento(string motivoressarcimento)
        {
            MotivoRessarcimento = motivoressarcimento;
            return Build();
        }

        /// <summary>
        /// Attaches the Registro63A reference, which every later Build copy shares.
        /// </summary>
        public Registro63 ComRegistro63A(Registro63A registro63a)
        {
            Registro63A = registro63a;
            return Build();
        }
        
        /// <summary>
        /// Produces the record's text line: the Tipo code "63" followed by one segment per field,
        /// in the order the terms appear, so reordering them moves columns. Money amounts mostly
        /// use 2 and 12, and quantity and unit values use 3 and 12, as do ValorUnitarioUe and
        /// ValorUnitarioRessarcimento. Both rates use 2 and 4, and the int and long fields take a
        /// single argument.
        /// </summary>
        public string ObterLinha()
        {
            // The last term formats the literal "" with argument 14, so the line ends with a
            // segment that no property feeds. Removing or moving it changes the tail of every
            // line.
            return string.Empty
            + Tipo
            + Formatos.FormatarNumerico(BaseCalculoStOrigemDestinoInterestadual, 2, 12)
            + Formatos.FormatarNumerico(IcmsStRepassarReduzir, 2, 12)
            + Formatos.FormatarNumerico(IcmsStComplementarUfDestino, 2, 12)
            + Formatos.FormatarNumerico(BaseCalculoRetencaoRemessaPromovidaPorSubstituidoTributario, 2, 12)
            + Formatos.FormatarNumerico(IcmsRetidoRemessaPromovidaPorSubstituidoIntermediario, 2, 12)
            + Formatos.FormatarNumerico(CodigoModeloDocumentoUltimaEntradaParaRessarcimentoIcms, 2)
            + Formatos.FormatarNumerico(NumeroDocumento, 9)
            + Formatos.FormatarAlfanumerico(Serie, 5)
            + Formatos.FormatarDataDDMMAAAA(DataUltimaEntrada)
            + Formatos.FormatarAlfanumerico(CnpjEmitente, 14)
            + Formatos.FormatarNumerico(QuantidadeItem, 3, 12)
            + Formatos.FormatarNumerico(ValorUnitario, 3, 12)
            + Formatos.FormatarNumerico(ValorUnitarioBaseImposto, 3, 12)
            + Formatos.FormatarAlfanumerico(ChaveEletronica, 44)
            + Formatos.FormatarNumerico(NumeroItem, 4)
            + Formatos.FormatarNumerico(BaseUnitariaUe, 2, 12)
            + Formatos.FormatarNumerico(AliquotaIcmsUe, 2, 4)
            + Formatos.FormatarNumerico(ValorUnitarioLimiteUe, 2, 12)
            + Formatos.FormatarNumerico(ValorUnitarioUe, 3, 12)
            + Formatos.FormatarNumerico(AliquotaStUltimaEntrada, 2, 4)
            + Formatos.FormatarNumerico(ValorUnitarioRessarcimento, 3, 12)
            + Formatos.FormatarAlfanumerico(ResponsavelRetencao, 1)
            + Formatos.FormatarAlfanumerico(MotivoRessarcimento, 1)
            + Formatos.FormatarAlfanumerico("", 14);
        }
    }
}
