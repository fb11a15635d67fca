/*
 * Builds one NSC line for a communication service invoice, the widest record in this group, and
 * carries its Snc, Ovr, Fdc and Prq children, none of which ObterLinha writes. Values enter
 * through Criar and chained Com* calls. Each call stores its value on the current object, and
 * Build copies all twenty-nine stored values into a new Nsc. Several fields are fixed constants or
 * empty strings, and others are worked out when read: Outras is derived from three amounts, and
 * the private flag _simplesNacional decides whether Cstb or Csosn is filled and whether
 * SubstituicaoIcms is written. Because these are computed only when ObterLinha runs, the Com*
 * calls can come in any order.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // NSC – DADOS NOTA FISCAL SERVIÇO COMUNIC
    public class Nsc : IRegistro
    {
        /// <summary>
        /// Kept as a long so that ComNumero takes a number. The public Numero property exposes its
        /// text, so a number never set prints as "0".
        /// </summary>
        private long _numero;

        /// <summary>
        /// Chooses between the two tax-status codes: true fills Csosn and SubstituicaoIcms, false
        /// fills Cstb. It defaults to false.
        /// </summary>
        private bool _simplesNacional;      

        /// <summary>
        /// Raw codes behind Cstb and Csosn; only the one chosen by _simplesNacional is ever
        /// written.
        /// </summary>
        private int _cstb;

        private int _csosn;

        /// <summary>
        /// Zero or a negative value leaves this field empty in the line.
        /// </summary>
        private decimal _baseCalculoCofinsPisNaoCumulativos;

        private bool _substituicaoIcms;

        /// <summary>
        /// Zero or a negative value suppresses this field; see CodigoInformacaoComplementar.
        /// </summary>
        private int _codigoInformacaoComplementar;

        /// <summary>
        /// Private, so instances come only from Criar or Build; every value starts at its type
        /// default.
        /// </summary>
        private Nsc() {} 

        /// <summary>
        /// Called only by Build. Its twenty-nine parameters include long runs of decimals and
        /// strings, so the argument list in Build must follow this order exactly, or values will
        /// land in the wrong fields without a compile error.
        /// </summary>
        private Nsc(string estabelecimento, 
                    string aidf, 
                    string serie, 
                    string subserie, 
                    long numero, 
                    string formulario, 
                    DateTime dataemissao, 
                    DateTime dataentrada, 
                    int prestadortomador, 
                    int cfop, 
                    decimal valortotal, 
                    decimal basecalculoicms, 
                    decimal aliquotaicms, 
                    decimal icms, 
                    decimal isentas, 
                    int quantidadeitens, 
                    string observacao,
                    int codigoinformacaocomplementar,
                    string classe,
                    string fatura,
                    int cstb,
                    int csosn,
                    decimal basecalculocofinspisnaocumulativos,
                    bool substituicaoicms,
                    IEnumerable<Snc> snc,
                    IEnumerable<Ovr> ovr,
                    Fdc fdc,
                    IEnumerable<Prq> prq,
                    bool simplesNacional)
        {
            this.Estabelecimento = estabelecimento;
            this.Aidf = aidf;
            this.Serie = serie;
            this.Subserie = subserie;
            this._numero = numero;
            this.Formulario = formulario;
            this.DataEmissao = dataemissao;
            this.DataEntrada = dataentrada;
            this.PrestadorTomador = prestadortomador;
            this.Cfop = cfop;
            this.ValorTotal = valortotal;
            this.BaseCalculoIcms = basecalculoicms;
            this.AliquotaIcms = aliquotaicms;
            this.Icms = icms;
            this.Isentas = isentas;
            this.QuantidadeItens = quantidadeitens;
            this.Observacao = observacao;
            this._codigoInformacaoComplementar = codigoinformacaocomplementar;
            this.Classe = classe;
            this.Fatura = fatura;
            this._cstb = cstb;
            this._csosn = csosn;
            this._baseCalculoCofinsPisNaoCumulativos
                = basecalculocofinspisnaocumulativos;
            this._substituicaoIcms = substituicaoicms;
            this._simplesNacional = simplesNacional;
            this.Snc = snc;
            this.Ovr = ovr;
            this.Fdc = fdc;
            this.Prq = prq;
        }

        // NSC – DADOS NOTA FISCAL SERVIÇO COMUNIC

        public string Tipo 
        { 
            get { return "NSC"; }
        }

        public string Estabelecimento { get; protected set; }

        public string Operacao 
        { 
            // Always "E"; the class offers no way to write another operation code.
            get { return "E"; }
        }

        public string Aidf { get; protected set; }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public string Numero 
        { 
            // Text of the stored long, so its digit count depends on the number; ObterLinha passes
            // it with size 9.
            get { return _numero.ToString(); }
        }

        public string Formulario { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        public string Cancelado 
        { 
            // Constant empty string with no setter, so this field is always empty in the output.
            get { return string.Empty; }
        }

        public DateTime DataEntrada { get; protected set; }

        public int PrestadorTomador { get; protected set; }

        public int Cfop { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal BaseCalculoIcms { get; protected set; }

        public decimal AliquotaIcms { get; protected set; }

        public decimal Icms { get; protected set; }

        public decimal Isentas { get; protected set; }

        public decimal Outras 
        { 
            // Derived each time it is read, never stored: ValorTotal minus BaseCalculoIcms minus
            // Isentas, for example 100 - 80 - 15 = 5. If the base and the exempt amount together
            // exceed the total, the result is negative, for example 100 - 90 - 20 = -10, and it is
            // passed to FormatarNumerico unchanged.
            get { return this.ValorTotal - this.BaseCalculoIcms - this.Isentas; }
        }

        public string Receita 
        { 
            // Empty, like the whole block of revenue and withheld-tax fields that follows. Each is
            // still passed to FormatarAlfanumerico with its own size: 1 here and 15 for the rest.
            get { return string.Empty; }
        }

        public int QuantidadeItens { get; protected set; }

        public string ReceitaTributavelCofins 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelPis 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelCsl1 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelCsl2 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelIrpj1 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelIrpj2 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelIrpj3 
        { 
            get { return string.Empty; }
        }

        public string ReceitaTributavelIrpj4 
        { 
            get { return string.Empty; }
        }

        public string CofinsRetidoFonte 
        { 
            get { return string.Empty; }
        }

        public string PisRetidoFonte 
        { 
            get { return string.Empty; }
        }

        public string CslRetidoFonte 
        { 
            get { return string.Empty; }
        }

        public string IrpjRetidoFonte 
        { 
            get { return string.Empty; }
        }

        public string Observacao { get; protected set; }

        public int TipoAssinante 
        { 
            // Fixed at 1 and written through FormatarInteiro.
            get { return 1; }
        }

        public string CodigoInformacaoComplementar
        {
            get
            {
                // A code of zero or less, including the default 0, becomes an empty string; a code
                // of 12 becomes "12".
                if (this._codigoInformacaoComplementar <= 0)
                    return string.Empty;

                return this._codigoInformacaoComplementar.ToString();
            }
        }

        public string Classe { get; protected set; }

        public string Fatura { get; protected set; }

        public string Cstb
        {
            get
            { 
                // Empty when _simplesNacional is true. Otherwise the raw code is passed with 2 to
                // HelperInteger.ToStringLeftZero, and that result is written.
                if (this._simplesNacional)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(this._cstb, 2); 
            }
        }

        public string Csosn
        {
            get
            { 
                // The mirror of Cstb: filled only when _simplesNacional is true, using 3. For any
                // instance, exactly one of the two codes reaches the helper.
                if (!this._simplesNacional)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(this._csosn, 3); 
            }
        }

        public string BaseCalculoCofinsPisNaoCumulativos
        {
            get
            {
                // Empty for zero or negative amounts. Otherwise Formatos.DecimalToString renders
                // the amount with 2 as its second argument, and the text is written as an
                // alphanumeric field of size 15 rather than through FormatarNumerico.
                if (this._baseCalculoCofinsPisNaoCumulativos <= 0M)
                    return string.Empty;

                return Formatos.DecimalToString(this._baseCalculoCofinsPisNaoCumulativos, 2);
            }
        }

        public string SubstituicaoIcms
        {
            get
            { 
                // Has three outcomes. It is empty when _simplesNacional is false, whatever
                // _substituicaoIcms holds. It is "N" when the flag is true and _substituicaoIcms
                // is false, and "S" when both are true.
                if (!this._simplesNacional)
                    return string.Empty;
                else if (!this._substituicaoIcms)
                    return "N";
                else
                    return "S"; 
            }
        }

        /// <summary>
        /// Child records kept with the invoice. None of these four is part of ObterLinha, and Build
        /// passes the same references on to each copy.
        /// </summary>
        public IEnumerable<Snc> Snc { get; protected set; }

        public IEnumerable<Ovr> Ovr { get; protected set; }

        public Fdc Fdc { get; protected set; }

        public IEnumerable<Prq> Prq { get; protected set; }

        /// <summary>
        /// Joins the type code and the formatted values in a fixed order with no separator.
        /// Constants and empty strings are written just like stored values. The conditional fields
        /// (Cstb, Csosn, the non-cumulative base and SubstituicaoIcms) come last, so inserting or
        /// moving a term changes the position of everything after it.
        /// </summary>
        public string ObterLinha()
        {
            return this.Tipo + 
                Formatos.FormatarAlfanumerico(this.Estabelecimento, 4) + 
                Formatos.FormatarAlfanumerico(this.Operacao, 1) + 
                Formatos.FormatarAlfanumerico(this.Aidf, 25) +
                Formatos.FormatarAlfanumerico(this.Serie, 3) + 
                Formatos.FormatarAlfanumerico(this.Subserie, 3) +
                Formatos.FormatarAlfanumerico(this.Numero, 9) + 
                Formatos.FormatarAlfanumerico(this.Formulario, 9) + 
                Formatos.FormatarData(this.DataEmissao) + 
                Formatos.FormatarAlfanumerico(this.Cancelado, 1) + 
                Formatos.FormatarData(this.DataEntrada) + 
                Formatos.FormatarInteiro(this.PrestadorTomador) + 
                Formatos.FormatarInteiro(this.Cfop) + 
                Formatos.FormatarNumerico(this.ValorTotal) + 
                Formatos.FormatarNumerico(this.BaseCalculoIcms) + 
                Formatos.FormatarNumerico(this.AliquotaIcms) + 
                Formatos.FormatarNumerico(this.Icms) + 
                Formatos.FormatarNumerico(this.Isentas) + 
                Formatos.FormatarNumerico(this.Outras) + 
                Formatos.FormatarAlfanumerico(this.Receita, 1) + 
                Formatos.FormatarInteiro(this.QuantidadeItens) + 
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelCofins, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelPis, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelCsl1, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelCsl2, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj1, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj2, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj3, 15) +
                Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj4, 15) +
                Formatos.FormatarAlfanumerico(this.CofinsRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(this.PisRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(this.CslRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(this.IrpjRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(this.Observacao, 0) +
                Formatos.FormatarInteiro(this.TipoAssinante) +
                Formatos.FormatarAlfanumerico(this.CodigoInformacaoComplementar, 6) +
                Formatos.FormatarAlfanumerico(this.Classe, 2) +
                Formatos.FormatarAlfanumerico(this.Fatura, 1) +
                Formatos.FormatarAlfanumerico(this.Cstb, 2) +
                Formatos.FormatarAlfanumerico(this.Csosn, 3) +
                Formatos.FormatarAlfanumerico(this.BaseCalculoCofinsPisNaoCumulativos, 15) +
                Formatos.FormatarAlfanumerico(this.SubstituicaoIcms, 1);
        }

        /// <summary>
        /// Produces the copy that every Com* method returns. It reads the private backing fields
        /// directly, so the raw numbers and flags, not their formatted text, move to the new
        /// object.
        /// </summary>
        protected Nsc Build()
        {
            return new Nsc(this.Estabelecimento, 
                           this.Aidf, 
                           this.Serie, 
                           this.Subserie, 
                           this._numero, 
                           this.Formulario, 
                           this.DataEmissao, 
                           this.DataEntrada,
                           this.PrestadorTomador,
                           this.Cfop,
                           this.ValorTotal,
                           this.BaseCalculoIcms,
                           this.AliquotaIcms,
                           this.Icms,
                           this.Isentas,
                           this.QuantidadeItens,
                           this.Observacao,
                           this._codigoInformacaoComplementar,
                           this.Classe,
                           this.Fatura,
                           this._cstb,
                           this._csosn,
                           this._baseCalculoCofinsPisNaoCumulativos,
                           this._substituicaoIcms,
                           this.Snc,
                           this.Ovr,
                           this.Fdc,
                           this.Prq,
                           this._simplesNacional);
        }

        /// <summary>
        /// Starts a chain with an empty record whose _simplesNacional is false.
        /// </summary>
        public static Nsc Criar()
        {
            return new Nsc();
        }

        public Nsc ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;

            return this.Build();
        }

        public Nsc ComAidf(string aidf)
        {
            this.Aidf = aidf;

            return this.Build();
        }

        public Nsc ComSerie(string serie)
        {
            this.Serie = serie;

            return this.Build();
        }

        public Nsc ComSubserie(string subserie)
        {
            this.Subserie = subserie;

            return this.Build();
        }

        /// <summary>
        /// Changes the receiver before copying it, as every Com* method here does, so an Nsc reused
        /// from an earlier step also keeps the new number.
        /// </summary>
        public Nsc ComNumero(long numero)
        {
            this._numero = numero;

            return this.Build();
        }

        public Nsc ComFormulario(string formulario)
        {
            this.Formulario = formulario;

            return this.Build();
        }

        public Nsc ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;

            return this.Build();
        }

        public Nsc ComDataEntrada(DateTime dataentrada)
        {
            this.DataEntrada = dataentrada;

            return this.Build();
        }

        public Nsc ComPrestadorTomador(int prestadortomador)
        {
            this.PrestadorTomador = prestadortomador;

            return this.Build();
        }

        public Nsc ComCfop(int cfop)
        {
            this.Cfop = cfop;

            return this.Build();
        }

        /// <summary>
        /// Changing ValorTotal, BaseCalculoIcms or Isentas also changes Outras, because Outras is
        /// recomputed on each read.
        /// </summary>
        public Nsc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;

            return this.Build();
        }

        public Nsc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            this.BaseCalculoIcms = basecalculoicms;

            return this.Build();
        }

        public Nsc ComAliquotaIcms(decimal aliquotaicms)
        {
            this.AliquotaIcms = aliquotaicms;

            return this.Build();
        }

        public Nsc ComIcms(decimal icms)
        {
            this.Icms = icms;

            return this.Build();
        }

        public Nsc ComIsentas(decimal isentas)
        {
            this.Isentas = isentas;

            return this.Build();
        }

        public Nsc ComQuantidadeItens(int quantidadeitens)
        {
            this.QuantidadeItens = quantidadeitens;

            return this.Build();
        }

        public Nsc ComObservacao(string observacao)
        {
            this.Observacao = observacao;

            return this.Build();
        }

        /// <summary>
        /// Any int is stored as given; printing nothing for values of zero or less happens only
        /// when the property is read.
        /// </summary>
        public Nsc ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            this._codigoInformacaoComplementar = codigoinformacaocomplementar;

            return this.Build();
        }

        public Nsc ComClasse(string classe)
        {
            this.Classe = classe;

            return this.Build();
        }

        /// <summary>
        /// Stores the text that HelperEnum.RetornarDescricao returns for the enum value, not the
        /// enum itself; ObterLinha passes this text with size 1.
        /// </summary>
        public Nsc ComFatura(TipoFatura fatura)
        {
            this.Fatura = HelperEnum.RetornarDescricao(fatura);

            return this.Build();
        }

        /// <summary>
        /// The code is stored even when _simplesNacional is true, in which case it is kept but not
        /// printed. The same holds in reverse for ComCsosn.
        /// </summary>
        public Nsc ComCstb(int cstb)
        {
            this._cstb = cstb;

            return this.Build();
        }

        public Nsc ComCsosn(int csosn)
        {
            this._csosn = csosn;

            return this.Build();
        }

        public Nsc ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            this._baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;

            return this.Build();
        }

        /// <summary>
        /// Has no effect on the line unless _simplesNacional is also true.
        /// </summary>
        public Nsc ComSubstituicaoIcms(bool substituicaoicms)
        {
            this._substituicaoIcms = substituicaoicms;

            return this.Build();
        }

        public Nsc ComSnc(IEnumerable<Snc> snc)
        {
            this.Snc = snc;

            return this.Build();
        }

        public Nsc ComOvr(IEnumerable<Ovr> ovr)
        {
            this.Ovr = ovr;

            return this.Build();
        }

        public Nsc ComFdc(Fdc fdc)
        {
            this.Fdc = fdc;

            return this.Build();
        }

        public Nsc ComPrq(IEnumerable<Prq> prq)
        {
            this.Prq = prq;

            return this.Build();
        }

        /// <summary>
        /// Can be called before or after ComCstb, ComCsosn or ComSubstituicaoIcms, because the flag
        /// is consulted only when those properties are read.
        /// </summary>
        public Nsc ComSimplesNacional(bool simplesNacional)
        {
            this._simplesNacional = simplesNacional;

            return this.Build();
        }
    }
}
