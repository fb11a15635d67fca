/*
 * Models a record tagged "ICF" with an amount, location and tax figures, plus a group of
 * tax-status fields whose text depends on one flag, _simplesNacional. When that flag is false,
 * Csta and Cstb are filled and the S/N substitution, CSOSN and monofasico fields are empty. When
 * it is true, the reverse holds. The flags and codes are kept in private fields and turned into
 * text only by the property getters that ObterLinha reads. So the same ComX calls can give
 * different lines depending on whether ComSimplesNacional(true) was called, and the order of the
 * ComX calls does not matter.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;

    public class Icf : IRegistro
    {
        /// <summary>
        /// Raw inputs for the computed string properties below. They are only written through ComX
        /// or the constructor, and Build copies all ten.
        /// </summary>
        private Boolean _substituicaoIcms;
        private Boolean _substituicaoCofins;
        private Boolean _substituicaoPisPasep;
        private Int32 _csta;
        private Int32 _cstb;
        private Int32 _codigoSituacaoTributariaCsosn;
        private Int32 _csosn;
        private Boolean _cofinsMonofasico;
        private Boolean _pisMonofasico;
        /// <summary>
        /// Defaults to false. Unless ComSimplesNacional(true) is called, the line carries Csta and
        /// Cstb and leaves the Simples-only fields blank.
        /// </summary>
        private Boolean _simplesNacional;

        private Icf()
        {
        }

        /// <summary>
        /// Only Build calls this constructor. Most parameters are Boolean or Int32 in a row, so a
        /// wrong argument order in Build still compiles and silently swaps flags or codes.
        /// </summary>
        private Icf(
            Decimal valor, String uf, Int32 cfop, Decimal basecalculo, Decimal aliquota, Decimal icmsdebitado,
            Decimal isentas, Boolean substituicaoicms, Boolean substituicaocofins, Boolean substituicaopispasep,
            Int32 csta, Int32 cstb, Int32 codigosituacaotributariacsosn, Int32 csosn, Boolean cofinsmonofasico,
            Boolean pismonofasico,
            Boolean simplesNacional)
        {
            Valor = valor;
            Uf = uf;
            Cfop = cfop;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            IcmsDebitado = icmsdebitado;
            Isentas = isentas;
            _substituicaoIcms = substituicaoicms;
            _substituicaoCofins = substituicaocofins;
            _substituicaoPisPasep = substituicaopispasep;
            _csta = csta;
            _cstb = cstb;
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            _csosn = csosn;
            _cofinsMonofasico = cofinsmonofasico;
            _pisMonofasico = pismonofasico;
            _simplesNacional = simplesNacional;
        }

        #region Campos

        public String Tipo { get { return "ICF"; } }
        public Decimal Valor { get; protected set; }
        public String Uf { get; protected set; }
        public Int32 Cfop { get; protected set; }
        public Decimal BaseCalculo { get; protected set; }
        public Decimal Aliquota { get; protected set; }
        public Decimal IcmsDebitado { get; protected set; }
        public Decimal Isentas { get; protected set; }
        /// <summary>
        /// Computed on every read, never stored. For example, Valor 100, BaseCalculo 70 and Isentas
        /// 10 give Outras 20. If BaseCalculo plus Isentas is more than Valor, the result is
        /// negative: 100 - 90 - 20 = -10.
        /// </summary>
        public Decimal Outras { get { return Valor - BaseCalculo - Isentas; } }

        /// <summary>
        /// Empty outside Simples Nacional. Inside it, true becomes "S" and false becomes "N". The
        /// two Substituicao getters below and the two Monofasico getters follow the same rule.
        /// </summary>
        public String SubstituicaoIcms
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _substituicaoIcms == false ? "N" : "S";
            }
        }
        public String SubstituicaoCofins
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _substituicaoCofins == false ? "N" : "S";
            }
        }
        public String SubstituicaoPisPasep
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _substituicaoPisPasep == false ? "N" : "S";
            }
        }
        /// <summary>
        /// Outside Simples Nacional this uses plain ToString with no padding, so 0 gives "0". Under
        /// Simples Nacional it gives an empty string.
        /// </summary>
        public String Csta
        {
            get
            {
                if (!_simplesNacional)
                    return _csta.ToString();

                return String.Empty;
            }
        }
        /// <summary>
        /// Unlike Csta, the value goes through HelperInteger.ToStringLeftZero with 2 before being
        /// written. Under Simples Nacional it is blank.
        /// </summary>
        public String Cstb
        {
            get
            {
                if (!_simplesNacional)
                    return HelperInteger.ToStringLeftZero(_cstb, 2);

                return String.Empty;
            }
        }
        /// <summary>
        /// Filled only under Simples Nacional, using plain ToString. Csosn below works the same
        /// way. Both are blank otherwise, the opposite of Csta and Cstb.
        /// </summary>
        public String CodigoSituacaoTributariaCsosn
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _codigoSituacaoTributariaCsosn.ToString();
            }
        }
        public String Csosn
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _csosn.ToString();
            }
        }
        public String CofinsMonofasico
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _cofinsMonofasico == false ? "N" : "S";
            }
        }
        public String PisMonofasico
        {
            get
            {
                if (!_simplesNacional)
                    return String.Empty;

                return _pisMonofasico == false ? "N" : "S";
            }
        }
        /// <summary>
        /// Both origin fields are always empty strings, so their positions in the line carry only
        /// what FormatarAlfanumerico makes from an empty value.
        /// </summary>
        public String UfOrigem { get { return String.Empty; } }
        public String MunicipioOrigem { get { return String.Empty; } }
        #endregion

        #region Metodos
        public String ObterLinha()
        {
            // The order of the terms is the layout of the line. The computed properties are read
            // here, so the Simples Nacional switch takes effect only when this method runs. Outras
            // is recalculated at this point as well.
            return String.Empty
                       + Tipo
                       + Formatos.FormatarNumerico(Valor, 2)
                       + Formatos.FormatarAlfanumerico(Uf, 2)
                       + Formatos.FormatarInteiro(Cfop)
                       + Formatos.FormatarNumerico(BaseCalculo, 2)
                       + Formatos.FormatarNumerico(Aliquota, 2)
                       + Formatos.FormatarNumerico(IcmsDebitado, 2)
                       + Formatos.FormatarNumerico(Isentas, 2)
                       + Formatos.FormatarNumerico(Outras, 2)
                       + Formatos.FormatarAlfanumerico(SubstituicaoIcms, 1)
                       + Formatos.FormatarAlfanumerico(SubstituicaoCofins, 1)
                       + Formatos.FormatarAlfanumerico(SubstituicaoPisPasep, 1)
                       + Formatos.FormatarAlfanumerico(Csta, 1)
                       + Formatos.FormatarAlfanumerico(Cstb, 2)
                       + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
                       + Formatos.FormatarAlfanumerico(Csosn, 3)
                       + Formatos.FormatarAlfanumerico(CofinsMonofasico, 1)
                       + Formatos.FormatarAlfanumerico(PisMonofasico, 1)
                       + Formatos.FormatarAlfanumerico(UfOrigem, 2)
                       + Formatos.FormatarAlfanumerico(MunicipioOrigem, 2);
        }

        /// <summary>
        /// Copies the public values and every private flag and code, including _simplesNacional. A
        /// new private field left out here would be reset to its default by the next ComX call.
        /// </summary>
        protected Icf Build()
        {
            return new Icf(Valor, Uf, Cfop, BaseCalculo, Aliquota, IcmsDebitado, Isentas, _substituicaoIcms,
                           _substituicaoCofins, _substituicaoPisPasep, _csta, _cstb, _codigoSituacaoTributariaCsosn,
                           _csosn, _cofinsMonofasico, _pisMonofasico, _simplesNacional);
        }

        public static Icf Criar()
        {
            return new Icf();
        }

        public Icf ComValor(Decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Icf ComUf(String uf)
        {
            Uf = uf;
            return Build();
        }

        public Icf ComCfop(Int32 cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Icf ComBaseCalculo(Decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Icf ComAliquota(Decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Icf ComIcmsDebitado(Decimal icmsdebitado)
        {
            IcmsDebitado = icmsdebitado;
            return Build();
        }

        public Icf ComIsentas(Decimal isentas)
        {
            Isentas = isentas;
            return Build();
        }

        public Icf ComSubstituicaoIcms(Boolean substituicaoicms)
        {
            _substituicaoIcms = substituicaoicms;
            return Build();
        }

        public Icf ComSubstituicaoCofins(Boolean substituicaocofins)
        {
            _substituicaoCofins = substituicaocofins;
            return Build();
        }

        public Icf ComSubstituicaoPisPasep(Boolean substituicaopispasep)
        {
            _substituicaoPisPasep = substituicaopispasep;
            return Build();
        }

        public Icf ComCsta(Int32 csta)
        {
            _csta = csta;
            return Build();
        }

        public Icf ComCstb(Int32 cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Icf ComCodigoSituacaoTributariaCsosn(Int32 codigosituacaotributariacsosn)
        {
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return Build();
        }

        public Icf ComCsosn(Int32 csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Icf ComCofinsMonofasico(Boolean cofinsmonofasico)
        {
            _cofinsMonofasico = cofinsmonofasico;
            return Build();
        }

        public Icf ComPisMonofasico(Boolean pismonofasico)
        {
            _pisMonofasico = pismonofasico;
            return Build();
        }

        /// <summary>
        /// Switches which group of tax-status fields ObterLinha fills. Because the getters read the
        /// flag lazily, calling it before or after the other ComX calls gives the same line.
        /// </summary>
        public Icf ComSimplesNacional(Boolean simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }
        #endregion
    }
}
