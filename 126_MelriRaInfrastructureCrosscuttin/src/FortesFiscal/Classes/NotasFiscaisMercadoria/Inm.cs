/*
 * Builds the INM record of a goods note, which holds ICMS and IPI amounts, substitution flags and
 * tax situation codes, and writes them as one text line. A Simples Nacional flag decides which
 * pair of situation codes is written. When the flag is false the CST pair is written; when it is
 * true the CSOSN pair is written, and the other pair goes out as null. Some fields, such as
 * OutrasIcms, are derived rather than stored, and a few are constant. Criar starts an empty
 * instance, and each Com method updates the current instance and returns a copy made by Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{

	public class Inm : Interfaces.IRegistro
    {
	    /// <summary>
	    /// Defaults to false, so unless ComSimplesNacional is called the CST codes are written and
	    /// the CSOSN codes are null.
	    /// </summary>
	    private bool _simplesNacional;

		/// <summary>
		/// The four code fields are kept as numbers. They are turned into text only by their
		/// properties, which also apply the Simples Nacional choice.
		/// </summary>
		private int _csta;

		private int _cstb;

		private int _codigoSituacaoTributariaCsosn;

		private int _csosn;

	    /// <summary>
	    /// There are twenty-four parameters, with long runs of the same type: decimals, then four
	    /// bools, then four ints. Build must keep this exact order, because a swap between values
	    /// of the same type compiles and silently moves data between fields.
	    /// </summary>
	    private Inm(
	        bool simplesNacional, decimal valoroperacao, string uf, int cfop, string cfoptranferencia, decimal basecalculoicms, decimal aliquotaicms, decimal valoricms, decimal isentasicms, decimal basecalculoipi, decimal valoripi, decimal isentasipi, bool substituicaoicms, bool substituicaoipi, bool substituicaocofins, bool substituicaopispasep, int csta, int cstb, int codigosituacaotributariacsosn, int csosn, string cstipi, bool cofinsmonofasico, bool pismonofasico, bool calculafecopdecreto29560de08)
	    {
		    _simplesNacional = simplesNacional;
		    ValorOperacao = valoroperacao;
	        Uf = uf;
	        Cfop = cfop;
	        CfopTranferencia = cfoptranferencia;
	        BaseCalculoIcms = basecalculoicms;
	        AliquotaIcms = aliquotaicms;
	        ValorIcms = valoricms;
	        IsentasIcms = isentasicms;
	        BaseCalculoIpi = basecalculoipi;
	        ValorIpi = valoripi;
	        IsentasIpi = isentasipi;
	        SubstituicaoIcms = substituicaoicms;
	        SubstituicaoIpi = substituicaoipi;
	        SubstituicaoCofins = substituicaocofins;
	        SubstituicaoPisPasep = substituicaopispasep;
			_csta = csta;
			_cstb = cstb;
		    _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
		    _csosn = csosn;
		    CstIpi = cstipi;
	        CofinsMonofasico = cofinsmonofasico;
	        PisMonofasico = pismonofasico;
	        CalculaFecopDecreto29560De08 = calculafecopdecreto29560de08;
	    }

	    private Inm() { }

	    public string Tipo
	    {
		    get { return "INM"; }
	    }	    

	    public decimal ValorOperacao { get; protected set; }

	    public string Uf { get; protected set; }

	    public int Cfop { get; protected set; }

	    public string CfopTranferencia { get; protected set; }

	    public decimal BaseCalculoIcms { get; protected set; }

	    public decimal AliquotaIcms { get; protected set; }

	    public decimal ValorIcms { get; protected set; }

	    public decimal IsentasIcms { get; protected set; }

	    /// <summary>
	    /// This is the part of the operation amount left after the ICMS base and the exempt part,
	    /// floored at zero. For example, 100 - 70 - 20 gives 10, while 100 - 90 - 20 would give -10
	    /// and becomes 0. The value is recomputed from the current values on every read.
	    /// </summary>
	    public decimal OutrasIcms
	    {
		    get
		    {
			    var outrasIcms = (ValorOperacao - BaseCalculoIcms - IsentasIcms);                
			    return outrasIcms < 0 ? 0 : outrasIcms;
		    }
	    }

	    public decimal BaseCalculoIpi { get; protected set; }

	    public decimal ValorIpi { get; protected set; }

	    public decimal IsentasIpi { get; protected set; }

	    /// <summary>
	    /// Always zero, but it is still written so that its place in the line is kept.
	    /// </summary>
	    public decimal OutrasIpi { get { return 0; } }

	    public bool SubstituicaoIcms { get; protected set; }

	    public bool SubstituicaoIpi { get; protected set; }

	    public bool SubstituicaoCofins { get; protected set; }

	    public bool SubstituicaoPisPasep { get; protected set; }

	    /// <summary>
	    /// Format 0 writes the number without padding, so 0 stays 0 and 12 stays 12. ObterLinha
	    /// then passes the result to FormatarAlfanumerico with 1.
	    /// </summary>
	    public string Csta { get { return _simplesNacional ? null : _csta.ToString("0"); } }

	    public string Cstb
		{
		    // Format 00 pads the number to two digits, so 1 becomes 01. Returns null when Simples
		    // Nacional is on.
		    get { return _simplesNacional ? null : _cstb.ToString("00"); }
	    }

	    public string CodigoSituacaoTributariaCsosn { get { return !_simplesNacional ? null : _codigoSituacaoTributariaCsosn.ToString("0"); } }

	    public string Csosn
		{
		    // Format 000 pads the number to three digits, so 2 becomes 002 and 101 stays 101.
		    // Returns null unless Simples Nacional is on, which is the reverse of the CST
		    // properties.
		    get { return !_simplesNacional ? null : _csosn.ToString("000"); }
	    }

	    public string CstIpi { get; protected set; }

	    public bool CofinsMonofasico { get; protected set; }

	    public bool PisMonofasico { get; protected set; }

	    public bool CalculaFecopDecreto29560De08 { get; protected set; }

	    /// <summary>
	    /// A constant empty text, passed to FormatarAlfanumerico with 1 as the last field of the
	    /// line.
	    /// </summary>
	    public string AliquotaSubstituicaoDecreto29560De08 { get { return string.Empty; } }

	    public string ObterLinha()
	    {
	        // Joins INM and the fields in a fixed order with no separator. Amounts go through
	        // FormatarNumerico with 2, Cfop through FormatarInteiro, flags through FormatarBoleano
	        // and codes through FormatarAlfanumerico. CfopTranferencia first goes through
	        // PreencherComCaractereEsquerda with 4 and '0'. OutrasIcms and the code properties are
	        // evaluated at this moment, from the current values.
	        return Tipo + Formatos.FormatarNumerico(ValorOperacao, 2)
	                    + Formatos.FormatarAlfanumerico(Uf, 2)
	                    + Formatos.FormatarInteiro(Cfop)
	                    + Formatos.FormatarAlfanumerico(CfopTranferencia.PreencherComCaractereEsquerda(4, '0'), 4)
	                    + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
	                    + Formatos.FormatarNumerico(AliquotaIcms, 2)
	                    + Formatos.FormatarNumerico(ValorIcms, 2)
	                    + Formatos.FormatarNumerico(IsentasIcms, 2)
	                    + Formatos.FormatarNumerico(OutrasIcms, 2)
	                    + Formatos.FormatarNumerico(BaseCalculoIpi, 2)
	                    + Formatos.FormatarNumerico(ValorIpi, 2)
	                    + Formatos.FormatarNumerico(IsentasIpi, 2)
	                    + Formatos.FormatarNumerico(OutrasIpi, 2)
	                    + Formatos.FormatarBoleano(SubstituicaoIcms)
	                    + Formatos.FormatarBoleano(SubstituicaoIpi)
	                    + Formatos.FormatarBoleano(SubstituicaoCofins)
	                    + Formatos.FormatarBoleano(SubstituicaoPisPasep)
	                    + Formatos.FormatarAlfanumerico(Csta, 1)
	                    + Formatos.FormatarAlfanumerico(Cstb, 2)
	                    + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
	                    + Formatos.FormatarAlfanumerico(Csosn, 3)
	                    + Formatos.FormatarAlfanumerico(CstIpi, 2)
	                    + Formatos.FormatarBoleano(CofinsMonofasico)
	                    + Formatos.FormatarBoleano(PisMonofasico)
	                    + Formatos.FormatarBoleano(CalculaFecopDecreto29560De08)
	                    + Formatos.FormatarAlfanumerico(AliquotaSubstituicaoDecreto29560De08, 1);
	    }

	    protected Inm Build()
	    {
		    // New fields must be added both here and in the constructor, or the copy returned by
		    // every Com method loses them. The private code fields are passed raw, so the copy
		    // keeps the numeric codes whatever the Simples Nacional flag says.
		    return new Inm(_simplesNacional, ValorOperacao, Uf, Cfop, CfopTranferencia, BaseCalculoIcms, AliquotaIcms, ValorIcms, IsentasIcms, BaseCalculoIpi, ValorIpi, IsentasIpi, SubstituicaoIcms, SubstituicaoIpi, SubstituicaoCofins, SubstituicaoPisPasep, _csta, _cstb, _codigoSituacaoTributariaCsosn, _csosn, CstIpi, CofinsMonofasico, PisMonofasico, CalculaFecopDecreto29560De08);
		}

		#region métodos estáticos

		public static Inm Criar()
	    {
	        return new Inm();
	    }

		/// <summary>
		/// This can be called before or after the code setters. The flag is read only when Csta,
		/// Cstb and the CSOSN properties are evaluated, so its place in the chain does not matter.
		/// </summary>
		public Inm ComSimplesNacional(bool simplesNacional)
	    {
		    _simplesNacional = simplesNacional;
		    return Build();
	    }

	    public Inm ComValorOperacao(decimal valoroperacao)
	    {
	        this.ValorOperacao = valoroperacao;
	        return Build();
	    }

	    public Inm ComUf(string uf)
	    {
	        this.Uf = uf;
	        return Build();
	    }

	    public Inm ComCfop(int cfop)
	    {
	        this.Cfop = cfop;
	        return Build();
	    }

	    public Inm ComCfopTranferencia(string cfoptranferencia)
	    {
	        this.CfopTranferencia = cfoptranferencia;
	        return Build();
	    }

	    public Inm ComBaseCalculoIcms(decimal basecalculoicms)
	    {
	        this.BaseCalculoIcms = basecalculoicms;
	        return Build();
	    }

	    public Inm ComAliquotaIcms(decimal aliquotaicms)
	    {
	        this.AliquotaIcms = aliquotaicms;
	        return Build();
	    }

	    public Inm ComValorIcms(decimal valoricms)
	    {
	        this.ValorIcms = valoricms;
	        return Build();
	    }

	    public Inm ComIsentasIcms(decimal isentasicms)
	    {
	        this.IsentasIcms = isentasicms;
	        return Build();
	    }

	    public Inm ComBaseCalculoIpi(decimal basecalculoipi)
	    {
	        this.BaseCalculoIpi = basecalculoipi;
	        return Build();
	    }

	    public Inm ComValorIpi(decimal valoripi)
	    {
	        this.ValorIpi = valoripi;
	        return Build();
	    }

	    public Inm ComIsentasIpi(decimal isentasipi)
	    {
	        this.IsentasIpi = isentasipi;
	        return Build();
	    }

	    public Inm ComSubstituicaoIcms(bool substituicaoicms)
	    {
	        this.SubstituicaoIcms = substituicaoicms;
	        return Build();
	    }

	    public Inm ComSubstituicaoIpi(bool substituicaoipi)
	    {
	        this.SubstituicaoIpi = substituicaoipi;
	        return Build();
	    }

	    public Inm ComSubstituicaoCofins(bool substituicaocofins)
	    {
	        this.SubstituicaoCofins = substituicaocofins;
	        return Build();
	    }

	    public Inm ComSubstituicaoPisPasep(bool substituicaopispasep)
	    {
	        this.SubstituicaoPisPasep = substituicaopispasep;
	        return Build();
	    }

	    /// <summary>
	    /// Stores the raw number, which is written only while Simples Nacional is off.
	    /// </summary>
	    public Inm ComCsta(int csta)
	    {
		    this._csta = csta;
		    return Build();
	    }

	    public Inm ComCstb(int cstb)
		{
		    this._cstb = cstb;
		    return Build();
	    }

	    /// <summary>
	    /// The number is stored even when Simples Nacional is off, but in that case the property
	    /// returns null.
	    /// </summary>
	    public Inm ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn)
	    {
		    this._codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
		    return Build();
	    }

	    public Inm ComCsosn(int csosn)
		{
		    this._csosn = csosn;
		    return Build();
	    }

	    public Inm ComCstIpi(string cstipi)
	    {
	        this.CstIpi = cstipi;
	        return Build();
	    }

	    public Inm ComCofinsMonofasico(bool cofinsmonofasico)
	    {
	        this.CofinsMonofasico = cofinsmonofasico;
	        return Build();
	    }

	    public Inm ComPisMonofasico(bool pismonofasico)
	    {
	        this.PisMonofasico = pismonofasico;
	        return Build();
	    }

	    public Inm ComCalculaFecopDecreto29560De08(bool calculafecopdecreto29560de08)
	    {
	        this.CalculaFecopDecreto29560De08 = calculafecopdecreto29560de08;
	        return Build();
	    }
	    #endregion
	}

}
