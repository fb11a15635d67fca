/*
 * Models one fiscal-summary record of an electronic coupon, tagged "CFI", and turns it into a
 * single text line. Values enter through a fluent builder. Criar yields an empty instance, and
 * each Com method writes one value on the current instance and then returns a fresh copy made by
 * Build. A chain such as Criar().ComValor(100).ComUf("SP") therefore carries every earlier value
 * forward. The read-only properties derive the emitted text from private state, switching between
 * the CST and CSOSN columns by the Simples Nacional flag. ObterLinha then concatenates them in a
 * fixed order through Formatos.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Cfi : Interfaces.IRegistro
    {
        /// <summary>
        /// Decides which tax-code pair reaches the line. When true, Csta and Cstb come out empty
        /// and the two CSOSN values are written; when false, the reverse happens.
        /// </summary>
        private bool _simplesNacional;

        private bool _substituicaoIcms;
        private bool _substituicaoCofins;
        private bool _substituicaoPisPasep;

        /// <summary>
        /// Raw codes are kept as integers, and the matching string properties decide whether they
        /// appear at all. A code set while the other regime is active is kept but not written.
        /// </summary>
        private int _csta;
        private int _cstb;

        private int _codigoSituacaoTributariaCsosn;
        private int _csosn;

        private bool _cofinsMonofasico;
        private bool _pisMonofasico;

        #region [ Construtores ]

        /// <summary>
        /// Reachable only through Criar. Every field starts at its default (0, false, null), so an
        /// unset Uf is null and unset amounts are 0 when ObterLinha runs.
        /// </summary>
        private Cfi()
        { }

        /// <summary>
        /// Used only by Build to copy the whole state into a new object. The argument order must
        /// match Build's call exactly: many neighbouring parameters share a type (decimal, bool,
        /// int), so a swapped pair still compiles and silently moves values between columns.
        /// </summary>
        private Cfi(
            decimal valor,
            string uf,
            int cfop,
            decimal basecalculo,
            decimal aliquota,
            decimal icmsdebitado,
            decimal isentas,
            bool substituicaoicms,
            bool substituicaocofins,
            bool substituicaopispasep,
            int csta,
            int cstb,
            int codigosituacaotributariacsosn,
            int csosn,
            bool cofinsmonofasico,
            bool pismonofasico,
            bool simplesNacional)
        {
            this.Valor = valor;
            this.Uf = uf;
            this.Cfop = cfop;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
            this.IcmsDebitado = icmsdebitado;
            this.Isentas = isentas;
            this._substituicaoIcms = substituicaoicms;
            this._substituicaoCofins = substituicaocofins;
            this._substituicaoPisPasep = substituicaopispasep;
            this._csta = csta;
            this._cstb = cstb;
            this._codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            this._csosn = csosn;
            this._cofinsMonofasico = cofinsmonofasico;
            this._pisMonofasico = pismonofasico;
            this._simplesNacional = simplesNacional;
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// <para>Identificador do registro</para>
        /// </summary>
        public string Tipo
        {
            get { return "CFI"; }
        }

        /// <summary>
        /// <para>Valor</para>
        /// </summary>
        public decimal Valor { get; protected set; }

        /// <summary>
        /// <para>Sigla da unidade federal</para>
        /// </summary>
        public string Uf { get; protected set; }

        /// <summary>
        /// <para>Cfop</para>
        /// </summary>
        public int Cfop { get; protected set; }

        /// <summary>
        /// <para>Base de cálculo</para>
        /// </summary>
        public decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// <para>Aliquota</para>
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// <para>Icms Debitado</para>
        /// </summary>
        public decimal IcmsDebitado { get; protected set; }

        /// <summary>
        /// <para>Isentas</para>
        /// </summary>
        public decimal Isentas { get; protected set; }

        ///<summary>
        ///<para>Outras</para>
        ///</summary>
        public decimal Outras
        {
            // Derived on every read and never stored: the part of Valor that is neither taxed base
            // nor exempt. Example: Valor 100, BaseCalculo 80, Isentas 5 gives (100 - 80) - 5 = 15.
            // If BaseCalculo plus Isentas exceeds Valor, the result is negative.
            get { return (Valor - BaseCalculo) - Isentas; }
        }

        /// <summary>
        /// <para>Substituição ICMS</para>
        /// </summary>
        public string SubstituicaoIcms
        {
            // Boolean flags are written as "S" for true and "N" for false, and ObterLinha gives
            // each of them width 1.
            get { return _substituicaoIcms ? "S" : "N"; }
        }

        /// <summary>
        /// <para>Substituição Cofins</para>
        /// </summary>
        public string SubstituicaoCofins
        {
            get { return _substituicaoCofins ? "S" : "N"; }
        }

        /// <summary>
        /// <para>Substituição Pis Pasep</para>
        /// </summary>
        public string SubstituicaoPisPasep
        {
            get { return _substituicaoPisPasep ? "S" : "N"; }
        }

        /// <summary>
        /// <para>Csta</para>
        /// </summary>
        public string Csta
        {
            // With Simples Nacional set, this returns an empty string instead of the code. Without
            // it, the integer is written as plain text, e.g. 0 gives "0".
            get { return _simplesNacional ? string.Empty : _csta.ToString(); }
        }

        /// <summary>
        /// <para>Cstb</para>
        /// </summary>
        public string Cstb
        {
            // Suppressed under Simples Nacional like Csta; otherwise the code goes through
            // HelperInteger.ToStringLeftZero with width 2.
            get { return _simplesNacional ? string.Empty : HelperInteger.ToStringLeftZero(_cstb, 2); }
        }

        /// <summary>
        /// <para>Codigo Situação Tributaria Csosn</para>
        /// </summary>
        public string CodigoSituacaoTributariaCsosn
        {
            // Mirror of Csta and Cstb: filled only when Simples Nacional is set and empty
            // otherwise, even if ComCodigoSituacaoTributariaCsosn was called.
            get { return _simplesNacional ? _codigoSituacaoTributariaCsosn.ToString() : string.Empty; }
        }

        /// <summary>
        /// <para>Csosn</para>
        /// </summary>
        public string Csosn
        {
            get { return _simplesNacional ? _csosn.ToString() : string.Empty; }
        }

        /// <summary>
        /// <para>Substituição Cofins Monofasico</para>
        /// </summary>
        public string CofinsMonofasico
        {
            get { return _cofinsMonofasico ? "S" : "N"; }
        }

        /// <summary>
        /// <para>Substituição Pis Monofasico</para>
        /// </summary>
        public string PisMonofasico
        {
            get { return _pisMonofasico ? "S" : "N"; }
        }

        #endregion

        #region [ Métodos Públicos ]

        /// <summary>
        /// Appends Tipo and then each field through Formatos, so the order of the terms is the
        /// column order of the line. Adding or moving a field means changing this expression.
        /// Monetary values use FormatarNumerico with 2, while flags and codes use
        /// FormatarAlfanumerico with the width shown.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                    Formatos.FormatarNumerico(Valor, 2) +
                    Formatos.FormatarAlfanumerico(Uf, 2) +
                    Formatos.FormatarInteiro(Cfop) +
                    Formatos.FormatarNumerico(BaseCalculo, 2) +
                    Formatos.FormatarNumerico(Aliquota, 2) +
                    Formatos.FormatarNumerico(IcmsDebitado, 2) +
                    Formatos.FormatarNumerico(Isentas, 2) +
                    Formatos.FormatarNumerico(Outras, 2) +
                    Formatos.FormatarAlfanumerico(SubstituicaoIcms, 1) +
                    Formatos.FormatarAlfanumerico(SubstituicaoCofins, 1) +
                    Formatos.FormatarAlfanumerico(SubstituicaoPisPasep, 1) +
                    Formatos.FormatarAlfanumerico(Csta, 1) +
                    Formatos.FormatarAlfanumerico(Cstb, 2) +
                    Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1) +
                    Formatos.FormatarAlfanumerico(Csosn, 3) +
                    Formatos.FormatarAlfanumerico(CofinsMonofasico, 1) +
                    Formatos.FormatarAlfanumerico(PisMonofasico, 1);
        }

        #endregion

        #region [ Construtor ]

        /// <summary>
        /// Copies every current value, including the private flags and codes, into a new instance
        /// through the private constructor. All fields are value types or strings, so the copy
        /// shares no mutable state with this object.
        /// </summary>
        protected Cfi Build()
        {
            return new Cfi
                        (
                            Valor,
                            Uf,
                            Cfop,
                            BaseCalculo,
                            Aliquota,
                            IcmsDebitado,
                            Isentas,
                            _substituicaoIcms,
                            _substituicaoCofins,
                            _substituicaoPisPasep,
                            _csta,
                            _cstb,
                            _codigoSituacaoTributariaCsosn,
                            _csosn,
                            _cofinsMonofasico,
                            _pisMonofasico,
                            _simplesNacional
                         );
        }

        #endregion

        #region [ Builder]

        /// <summary>
        /// Entry point of the builder, since both constructors are private.
        /// </summary>
        public static Cfi Criar()
        {
            return new Cfi();
        }

        /// <summary>
        /// Every Com method follows the same two steps: assign on this instance, then return
        /// Build's copy. The receiving object is changed too, so holding a reference to an earlier
        /// step in a chain does not preserve its old values.
        /// </summary>
        public Cfi ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Cfi ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }

        public Cfi ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Cfi ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Cfi ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Cfi ComIcmsDebitado(decimal icmsdebitado)
        {
            IcmsDebitado = icmsdebitado;
            return Build();
        }

        public Cfi ComIsentas(decimal isentas)
        {
            Isentas = isentas;
            return Build();
        }

        public Cfi ComSubstituicaoIcms(bool substituicaoicms)
        {
            _substituicaoIcms = substituicaoicms;
            return Build();
        }

        public Cfi ComSubstituicaoCofins(bool substituicaocofins)
        {
            _substituicaoCofins = substituicaocofins;
            return Build();
        }

        public Cfi ComSubstituicaoPisPasep(bool substituicaopispasep)
        {
            _substituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Cfi ComCsta(int csta)
        {
            _csta = csta;
            return Build();
        }

        public Cfi ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Cfi ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn)
        {
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return Build();
        }

        public Cfi ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Cfi ComCofinsMonofasico(bool cofinsmonofasico)
        {
            _cofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Cfi ComPisMonofasico(bool pismonofasico)
        {
            _pisMonofasico = pismonofasico;
            return Build();
        }

        /// <summary>
        /// May be called anywhere in the chain. Csta, Cstb and the CSOSN properties read the flag
        /// only when evaluated, so its position relative to ComCsta or ComCsosn does not change the
        /// line.
        /// </summary>
        public Cfi ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }

        #endregion
    }
}
