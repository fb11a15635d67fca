/*
 * Models one CGC record and renders it as a fixed-order text line, in which several output fields
 * are derived from private inputs rather than stored directly. Chained Com* calls set values on
 * the receiver and return a new copy from Build. Build carries both the public properties and the
 * private fields, so flags such as industria and simplesNacional set early in a chain still shape
 * Classe, Cstb and Csosn at the end. The record also holds an Fgc and a Pgg sequence; these are
 * not part of this line and have their own ObterLinha.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado
{
    public class Cgc : IRegistro
    {
        /// <summary>
        /// Private inputs behind computed properties: _numero feeds Numero, _industria feeds
        /// Classe, and _simplesNacional chooses between Cstb and Csosn. The rest become text only
        /// when they are positive or when the flag allows.
        /// </summary>
        private long _numero;
        private bool _industria;
        private bool _simplesNacional;
        private int _cstb;
        private decimal _creditoCofinsPis;
        private int _csosn;
        private int _codigoInformacaoComplementar;

        private Cgc()
        {
            
        }

        /// <summary>
        /// Called only from Build, with parameters in the same order as Build's argument list; many
        /// neighbours share a type, so a swap would compile and silently move values between
        /// fields.
        /// </summary>
        private Cgc(long numero,
            bool industria, 
            bool simplesNacional, 
            int cstb, 
            decimal creditoCofinsPis, 
            int csosn,
            string estabelecimento, string serie, 
            string subserie, 
            DateTime dataEmissao, 
            DateTime dataEntrada, 
            int remetenteDestinatario, 
            DateTime dataVencimento, 
            decimal consumo, 
            decimal valorConsumo, 
            decimal valorTotal, 
            int cfop, 
            decimal baseCalculoIcms, 
            decimal aliquotaIcms, 
            decimal icms, 
            decimal isentas, 
            string observacao, 
            string ufColeta, 
            string municipioColeta, 
            int codigoInformacaoComplementar, 
            string cstCofinsPis, 
            string fatura, 
            Fgc fgc, 
            IEnumerable<Pgg> pgg)
        {
            this._numero = numero;
            this._industria = industria;
            this._simplesNacional = simplesNacional;
            this._cstb = cstb;
            this._creditoCofinsPis = creditoCofinsPis;
            this._csosn = csosn;
            Estabelecimento = estabelecimento;
            Serie = serie;
            Subserie = subserie;
            DataEmissao = dataEmissao;
            DataEntrada = dataEntrada;
            RemetenteDestinatario = remetenteDestinatario;
            DataVencimento = dataVencimento;
            Consumo = consumo;
            ValorConsumo = valorConsumo;
            ValorTotal = valorTotal;
            Cfop = cfop;
            BaseCalculoIcms = baseCalculoIcms;
            AliquotaIcms = aliquotaIcms;
            Icms = icms;
            Isentas = isentas;
            Observacao = observacao;
            UfColeta = ufColeta;
            MunicipioColeta = municipioColeta;
            this._codigoInformacaoComplementar = codigoInformacaoComplementar;
            CstCofinsPis = cstCofinsPis;
            Fatura = fatura;
            Fgc = fgc;
            Pgg = pgg;
        }

        public string Tipo
        {
            get { return "CGC"; }
        }

        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// Fixed to E; no Com* method changes it.
        /// </summary>
        public string Operacao
        {
            get { return "E"; }
        }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        /// <summary>
        /// Plain decimal text of _numero, so 1234 becomes 1234; a record from Criar with no
        /// ComNumero call gives 0.
        /// </summary>
        public string Numero
        {
            get { return this._numero.ToString(); }
        }

        public DateTime DataEmissao { get; protected set; }

        public DateTime DataEntrada { get; protected set; }

        public int RemetenteDestinatario { get; protected set; }

        /// <summary>
        /// Derived from DataEmissao with the format MMyyyy, a two-digit month followed by a
        /// four-digit year, so a September emission gives text starting with 09.
        /// </summary>
        public string MesAno
        {
            get { return DataEmissao.ToString("MMyyyy"); }
        }

        public DateTime DataVencimento { get; protected set; }

        /// <summary>
        /// Industrial records get 4; every other case gets 1, including a record where ComIndustria
        /// was never called.
        /// </summary>
        public string Classe
        {
            get { return _industria ? "4": "1"; }
        }

        public decimal Consumo { get; protected set; }

        public decimal ValorConsumo { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public int Cfop { get; protected set; }

        public decimal BaseCalculoIcms { get; protected set; }

        public decimal AliquotaIcms { get; protected set; }

        public decimal Icms { get; protected set; }

        public decimal Isentas { get; protected set; }

        /// <summary>
        /// Computed, not set: ValorTotal minus BaseCalculoIcms minus Isentas, so 100 - 60 - 15
        /// gives 25. Nothing clamps the result, so a base plus exempt amount above the total yields
        /// a negative value.
        /// </summary>
        public decimal Outras
        {
            get { return ValorTotal - BaseCalculoIcms - Isentas; }
        }

        public string Observacao { get; protected set; }

        /// <summary>
        /// Empty under Simples Nacional, otherwise _cstb through ToStringLeftZero with 2. Csosn
        /// does the opposite, so the flag decides which of the two carries a value and the other is
        /// string.Empty.
        /// </summary>
        public string Cstb
        {
            get
            {
                return _simplesNacional ? string.Empty : HelperInteger.ToStringLeftZero(this._cstb, 2);
            }
        }

        public string UfColeta { get; protected set; }

        public string MunicipioColeta { get; protected set; }

        /// <summary>
        /// Zero or negative codes become an empty string; positive ones are written as plain
        /// digits, so 12 gives 12.
        /// </summary>
        public string CodigoInformacaoComplementar
        {
            get
            {
                return this._codigoInformacaoComplementar > 0 ? this._codigoInformacaoComplementar.ToString() : string.Empty;
            }
        }

        public string CstCofinsPis { get; protected set; }

        /// <summary>
        /// Only a positive credit is written, through Formatos.DecimalToString with 2; a zero or
        /// negative credit leaves the field empty.
        /// </summary>
        public string CreditoCofinsPis
        {
            get
            {
                return this._creditoCofinsPis > 0 ? Formatos.DecimalToString(this._creditoCofinsPis, 2) : string.Empty;
            }
        }

        public string Csosn
        {
            get
            {
                return _simplesNacional ? HelperInteger.ToStringLeftZero(this._csosn, 3) : String.Empty;
            }
        }

        /// <summary>
        /// Fixed species code NFGC.
        /// </summary>
        public string Especie
        {
            get { return "NFGC"; }
        }

        public string Fatura { get; protected set; }

        /// <summary>
        /// Child records that ObterLinha does not include. Build passes the same references on, so
        /// every copy in a chain shares one Fgc object and one Pgg sequence.
        /// </summary>
        public Fgc Fgc { get; protected set; }

        public IEnumerable<Pgg> Pgg { get; protected set; }

        /// <summary>
        /// Emits fields in a fixed order with no separators, starting with the type code. Dates use
        /// FormatarData, integers FormatarInteiro, amounts FormatarNumerico with 2, and text
        /// FormatarAlfanumerico with the number shown. Observacao is passed 0. Outras, Classe,
        /// MesAno, Cstb, Csosn and the optional codes are the computed values above, so changing
        /// one flag changes several fields at once.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                   Formatos.FormatarAlfanumerico(Operacao, 1) +
                   Formatos.FormatarAlfanumerico(Serie, 3) +
                   Formatos.FormatarAlfanumerico(Subserie, 3) +
                   Formatos.FormatarAlfanumerico(Numero, 9) +
                   Formatos.FormatarData(DataEmissao) +
                   Formatos.FormatarData(DataEntrada) +
                   Formatos.FormatarInteiro(RemetenteDestinatario) +
                   Formatos.FormatarAlfanumerico(MesAno, 6) +
                   Formatos.FormatarData(DataVencimento) +
                   Formatos.FormatarAlfanumerico(Classe, 2) +
                   Formatos.FormatarNumerico(Consumo, 2) +
                   Formatos.FormatarNumerico(ValorConsumo, 2) +
                   Formatos.FormatarNumerico(ValorTotal, 2) +
                   Formatos.FormatarInteiro(Cfop) +
                   Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                   Formatos.FormatarNumerico(AliquotaIcms, 2) +
                   Formatos.FormatarNumerico(Icms, 2) +
                   Formatos.FormatarNumerico(Isentas, 2) +
                   Formatos.FormatarNumerico(Outras, 2) +
                   Formatos.FormatarAlfanumerico(Observacao, 0) +
                   Formatos.FormatarAlfanumerico(Cstb, 2) +
                   Formatos.FormatarAlfanumerico(UfColeta, 2) +
                   Formatos.FormatarAlfanumerico(MunicipioColeta, 5) +
                   Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar, 6) +
                   Formatos.FormatarAlfanumerico(CstCofinsPis, 2) +
                   Formatos.FormatarAlfanumerico(CreditoCofinsPis, 15) +
                   Formatos.FormatarAlfanumerico(Csosn, 3) +
                   Formatos.FormatarAlfanumerico(Especie, 5) +
                   Formatos.FormatarAlfanumerico(Fatura, 1);
        }

        /// <summary>
        /// Starts an empty record: null strings, DateTime.MinValue dates, zero numbers, both flags
        /// false, and no Fgc or Pgg.
        /// </summary>
        public static Cgc Criar()
        {
            return new Cgc();
        }

        /// <summary>
        /// Copies every private field and property into a new instance; a field added to the class
        /// but left out here would reset to its default on each Com* call.
        /// </summary>
        protected Cgc Build()
        {
            return new Cgc(_numero,
                _industria, _simplesNacional, _cstb, _creditoCofinsPis, _csosn, Estabelecimento, Serie, Subserie,
                DataEmissao, DataEntrada, RemetenteDestinatario, DataVencimento, Consumo, ValorConsumo, ValorTotal,
                Cfop, BaseCalculoIcms, AliquotaIcms, Icms, Isentas, Observacao, UfColeta, MunicipioColeta,
                _codigoInformacaoComplementar, CstCofinsPis, Fatura, Fgc, Pgg);
        }

        public Cgc ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;

            return Build();
        }

        public Cgc ComSerie(string serie)
        {
            this.Serie = serie;

            return Build();
        }

        public Cgc ComSubserie(string subserie)
        {
            this.Subserie = subserie;

            return Build();
        }

        /// <summary>
        /// Stores the raw long; Numero converts it to text only when read.
        /// </summary>
        public Cgc ComNumero(long numero)
        {
            this._numero = numero;

            return Build();
        }

        public Cgc ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;

            return Build();
        }

        public Cgc ComDataEntrada(DateTime dataentrada)
        {
            this.DataEntrada = dataentrada;

            return Build();
        }

        public Cgc ComRemetenteDestinatario(int remetentedestinatario)
        {
            this.RemetenteDestinatario = remetentedestinatario;

            return Build();
        }

        public Cgc ComDataVencimento(DateTime datavencimento)
        {
            this.DataVencimento = datavencimento;

            return Build();
        }

        public Cgc ComConsumo(decimal consumo)
        {
            this.Consumo = consumo;

            return Build();
        }

        public Cgc ComValorConsumo(decimal valorconsumo)
        {
            this.ValorConsumo = valorconsumo;

            return Build();
        }

        public Cgc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;

            return Build();
        }

        public Cgc ComCfop(int cfop)
        {
            this.Cfop = cfop;

            return Build();
        }

        public Cgc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            this.BaseCalculoIcms = basecalculoicms;

            return Build();
        }

        public Cgc ComAliquotaIcms(decimal aliquotaicms)
        {
            this.AliquotaIcms = aliquotaicms;

            return Build();
        }

        public Cgc ComIcms(decimal icms)
        {
            this.Icms = icms;

            return Build();
        }

        public Cgc ComIsentas(decimal isentas)
        {
            this.Isentas = isentas;

            return Build();
        }

        public Cgc ComObservacao(string observacao)
        {
            this.Observacao = observacao;

            return Build();
        }

        public Cgc ComCstb(int cstb)
        {
            this._cstb = cstb;

            return Build();
        }

        public Cgc ComUfColeta(string ufcoleta)
        {
            this.UfColeta = ufcoleta;

            return Build();
        }

        /// <summary>
        /// Takes the municipality code as an int, converts it to decimal text and stores only what
        /// CopiarTexto returns for the arguments 2, 5 and true. Build copies the stored string, not
        /// the int.
        /// </summary>
        public Cgc ComMunicipioColeta(int codigoMunicipioColeta)
        {
            this.MunicipioColeta = HelperString.CopiarTexto(codigoMunicipioColeta.ToString(), 2, 5, true);

            return Build();
        }

        public Cgc ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            this._codigoInformacaoComplementar = codigoinformacaocomplementar;

            return Build();
        }

        /// <summary>
        /// Converted to text once here through ToStringLeftZero with 2, unlike _cstb, which is
        /// converted on each read.
        /// </summary>
        public Cgc ComCstCofinsPis(int cstcofinspis)
        {
            this.CstCofinsPis = HelperInteger.ToStringLeftZero(cstcofinspis, 2);

            return Build();
        }

        /// <summary>
        /// Kept as a raw decimal; CreditoCofinsPis decides at read time whether it appears.
        /// </summary>
        public Cgc ComCreditoCofinsPis(decimal creditocofinspis)
        {
            this._creditoCofinsPis = creditocofinspis;

            return Build();
        }

        public Cgc ComCsosn(int csosn)
        {
            this._csosn = csosn;

            return Build();
        }

        /// <summary>
        /// Stores the text that HelperEnum.RetornarDescricao gives for the enum value, not the enum
        /// itself.
        /// </summary>
        public Cgc ComFatura(TipoFatura fatura)
        {
            this.Fatura = HelperEnum.RetornarDescricao(fatura);

            return Build();
        }

        public Cgc ComFgc(Fgc fgc)
        {
            this.Fgc = fgc;

            return Build();
        }

        /// <summary>
        /// Keeps the given sequence reference as it is; it is neither enumerated nor copied here.
        /// </summary>
        public Cgc ComPgg(IEnumerable<Pgg> pgg)
        {
            this.Pgg = pgg;

            return Build();
        }

        /// <summary>
        /// Only affects Classe.
        /// </summary>
        public Cgc ComIndustria(bool industria)
        {
            _industria = industria;

            return Build();
        }

        /// <summary>
        /// Switches the output between Cstb and Csosn. Both _cstb and _csosn keep their stored
        /// values, so switching the flag back restores the other field.
        /// </summary>
        public Cgc ComSimplesNacional(bool simplesNacional)
        {
            this._simplesNacional = simplesNacional;

            return Build();
        }
    }
}
