/*
 * Builds one type 35 line of the accounting export from the bases, rates and values of IRF, INSS,
 * ISS, CSLL, COFINS, PIS, ICMS/ST and Funrural, plus a one-character IRF field. Callers start from
 * Criar, which yields an instance with every decimal at zero and the string field null, then chain
 * Com methods. Each Com method writes its value into the current instance and returns a fresh copy
 * through Build. When populated, ObterLinha turns the properties into a single fixed-order string
 * through the Formatos helpers.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// REGISTRO TIPO 35 - VALORES RETIDOS DOS IMPOSTOS E CONTRIBUIÇÕES (tabela I040 campos 31 ao 42, campos REC_8,REC_9,REC_12,REC_15,REC_18, campo Funrural da I040)
    /// </summary>
    public class Registro35 : IRegistro
    {
        /// <summary>
        /// Private, so outside code gets an empty instance only through Criar; it leaves every
        /// decimal at 0 and IrfEntradasControladoDpph null.
        /// </summary>
        private Registro35() { }
        /// <summary>
        /// Full-state constructor, called only by Build. The arguments are positional and all but
        /// one are decimal, so their order here must match the order Build passes them in; swapping
        /// two parameters would still compile and silently cross their values.
        /// </summary>
        private Registro35(
            decimal baseretencaoirf,
            decimal aliquotaretencaoirf,
            decimal valorretencaoirf,
            decimal baseretencaoinss,
            decimal aliquotaretencaoinss,
            decimal valorretencaoinss,
            decimal baseretencaoiss,
            decimal aliquotaretencaoiss,
            decimal valorretencaoiss,
            decimal baseretencaocsll,
            decimal aliquotaretencaocsll,
            decimal valorretencaocsll,
            decimal baseretencaocofins,
            decimal aliquotaretencaocofins,
            decimal valorretencaocofins,
            decimal baseretencaopis,
            decimal aliquotaretencaopis,
            decimal valorretencaopis,
            string irfentradascontroladodpph,
            decimal baseretencaoicmsst,
            decimal aliquotaretencaoicmsst,
            decimal valorretencaoicmsst,
            decimal baseretencaofunrural,
            decimal aliquotaretencaofunrural
        )
        {
            // Each argument is copied unchanged into the property of the same name; nothing is
            // checked, so negative or oversized amounts reach ObterLinha as given.
            BaseRetencaoIrf = baseretencaoirf;
            AliquotaRetencaoIrf = aliquotaretencaoirf;
            ValorRetencaoIrf = valorretencaoirf;
            BaseRetencaoInss = baseretencaoinss;
            AliquotaRetencaoInss = aliquotaretencaoinss;
            ValorRetencaoInss = valorretencaoinss;
            BaseRetencaoIss = baseretencaoiss;
            AliquotaRetencaoIss = aliquotaretencaoiss;
            ValorRetencaoIss = valorretencaoiss;
            BaseRetencaoCsll = baseretencaocsll;
            AliquotaRetencaoCsll = aliquotaretencaocsll;
            ValorRetencaoCsll = valorretencaocsll;
            BaseRetencaoCofins = baseretencaocofins;
            AliquotaRetencaoCofins = aliquotaretencaocofins;
            ValorRetencaoCofins = valorretencaocofins;
            BaseRetencaoPis = baseretencaopis;
            AliquotaRetencaoPis = aliquotaretencaopis;
            ValorRetencaoPis = valorretencaopis;
            // The only string value; a null here is carried into the copy as is.
            IrfEntradasControladoDpph = irfentradascontroladodpph;
            BaseRetencaoIcmsSt = baseretencaoicmsst;
            AliquotaRetencaoIcmsSt = aliquotaretencaoicmsst;
            ValorRetencaoIcmsSt = valorretencaoicmsst;
            // The two Funrural values are assigned like the rest, even though their properties
            // have public setters.
            BaseRetencaoFunrural = baseretencaofunrural;
            AliquotaRetencaoFunrural = aliquotaretencaofunrural;
        }

        #region PROPRIEDADES
        /// <summary>
        /// Fixed record code that ObterLinha writes first; it is computed, not stored, so no Com
        /// method can change it.
        /// </summary>
        public string Tipo { get { return "35"; } }
        /// <summary>
        /// The setters from here through ValorRetencaoIcmsSt are protected, so outside code changes
        /// these values only through the matching Com methods.
        /// </summary>
        public decimal BaseRetencaoIrf { get; protected set; }
        public decimal AliquotaRetencaoIrf { get; protected set; }
        public decimal ValorRetencaoIrf { get; protected set; }
        public decimal BaseRetencaoInss { get; protected set; }
        public decimal AliquotaRetencaoInss { get; protected set; }
        public decimal ValorRetencaoInss { get; protected set; }
        public decimal BaseRetencaoIss { get; protected set; }
        public decimal AliquotaRetencaoIss { get; protected set; }
        public decimal ValorRetencaoIss { get; protected set; }
        public decimal BaseRetencaoCsll { get; protected set; }
        public decimal AliquotaRetencaoCsll { get; protected set; }
        public decimal ValorRetencaoCsll { get; protected set; }
        public decimal BaseRetencaoCofins { get; protected set; }
        public decimal AliquotaRetencaoCofins { get; protected set; }
        public decimal ValorRetencaoCofins { get; protected set; }
        public decimal BaseRetencaoPis { get; protected set; }
        public decimal AliquotaRetencaoPis { get; protected set; }
        public decimal ValorRetencaoPis { get; protected set; }
        /// <summary>
        /// Formatted as alphanumeric in ObterLinha, unlike every other value of the record.
        /// </summary>
        public string IrfEntradasControladoDpph { get; protected set; }
        public decimal BaseRetencaoIcmsSt { get; protected set; }
        public decimal AliquotaRetencaoIcmsSt { get; protected set; }
        public decimal ValorRetencaoIcmsSt { get; protected set; }


        /// <summary>
        /// Unlike the values above, this setter is public. Assigning it directly changes this
        /// instance in place without producing a copy, while ComBaseRetencaoFunrural sets it and
        /// also returns a new instance.
        /// </summary>
        public decimal BaseRetencaoFunrural { get; set; }


        /// <summary>
        /// Also publicly settable; it is the last value passed by Build and the last field before
        /// the filler in ObterLinha.
        /// </summary>
        public decimal AliquotaRetencaoFunrural { get; set; }
        #endregion

        #region CONSTRUTORES ESTÁTICOS
        /// <summary>
        /// Entry point of the chain; for example,
        /// Criar().ComBaseRetencaoIrf(1000m).ComAliquotaRetencaoIrf(1.5m) ends with BaseRetencaoIrf
        /// 1000, AliquotaRetencaoIrf 1.5 and every other decimal 0.
        /// </summary>
        public static Registro35 Criar() { return new Registro35(); }
        /// <summary>
        /// Snapshots every property into a new instance through the private constructor. Any
        /// property added to the class must be added both here and to that constructor, or its
        /// value is dropped at each Com call.
        /// </summary>
        protected Registro35 Build()
        {
            return new Registro35(
                BaseRetencaoIrf,
                AliquotaRetencaoIrf,
                ValorRetencaoIrf,
                BaseRetencaoInss,
                AliquotaRetencaoInss,
                ValorRetencaoInss,
                BaseRetencaoIss,
                AliquotaRetencaoIss,
                ValorRetencaoIss,
                BaseRetencaoCsll,
                AliquotaRetencaoCsll,
                ValorRetencaoCsll,
                BaseRetencaoCofins,
                AliquotaRetencaoCofins,
                ValorRetencaoCofins,
                BaseRetencaoPis,
                AliquotaRetencaoPis,
                ValorRetencaoPis,
                IrfEntradasControladoDpph,
                BaseRetencaoIcmsSt,
                AliquotaRetencaoIcmsSt,
                ValorRetencaoIcmsSt,
                BaseRetencaoFunrural,
                AliquotaRetencaoFunrural
            );
        }

        /// <summary>
        /// Pattern shared by all Com methods: the value is written into the receiver first, and
        /// Build then copies it, so the receiver keeps the change as well. With A = Criar(), B =
        /// A.ComBaseRetencaoIrf(1000m) and C = B.ComAliquotaRetencaoIrf(1.5m), A holds base 1000
        /// and rate 0, while B and C both end with base 1000 and rate 1.5.
        /// </summary>
        public Registro35 ComBaseRetencaoIrf(decimal baseretencaoirf)
        {
            this.BaseRetencaoIrf = baseretencaoirf;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoIrf(decimal aliquotaretencaoirf)
        {
            this.AliquotaRetencaoIrf = aliquotaretencaoirf;
            return Build();
        }
        public Registro35 ComValorRetencaoIrf(decimal valorretencaoirf)
        {
            this.ValorRetencaoIrf = valorretencaoirf;
            return Build();
        }
        /// <summary>
        /// Starts the INSS trio; each tax group has a base, a rate and a value method, all
        /// following the pattern described at ComBaseRetencaoIrf.
        /// </summary>
        public Registro35 ComBaseRetencaoInss(decimal baseretencaoinss)
        {
            this.BaseRetencaoInss = baseretencaoinss;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoInss(decimal aliquotaretencaoinss)
        {
            this.AliquotaRetencaoInss = aliquotaretencaoinss;
            return Build();
        }
        public Registro35 ComValorRetencaoInss(decimal valorretencaoinss)
        {
            this.ValorRetencaoInss = valorretencaoinss;
            return Build();
        }
        public Registro35 ComBaseRetencaoIss(decimal baseretencaoiss)
        {
            this.BaseRetencaoIss = baseretencaoiss;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoIss(decimal aliquotaretencaoiss)
        {
            this.AliquotaRetencaoIss = aliquotaretencaoiss;
            return Build();
        }
        public Registro35 ComValorRetencaoIss(decimal valorretencaoiss)
        {
            this.ValorRetencaoIss = valorretencaoiss;
            return Build();
        }
        public Registro35 ComBaseRetencaoCsll(decimal baseretencaocsll)
        {
            this.BaseRetencaoCsll = baseretencaocsll;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoCsll(decimal aliquotaretencaocsll)
        {
            this.AliquotaRetencaoCsll = aliquotaretencaocsll;
            return Build();
        }
        public Registro35 ComValorRetencaoCsll(decimal valorretencaocsll)
        {
            this.ValorRetencaoCsll = valorretencaocsll;
            return Build();
        }
        public Registro35 ComBaseRetencaoCofins(decimal baseretencaocofins)
        {
            this.BaseRetencaoCofins = baseretencaocofins;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoCofins(decimal aliquotaretencaocofins)
        {
            this.AliquotaRetencaoCofins = aliquotaretencaocofins;
            return Build();
        }
        public Registro35 ComValorRetencaoCofins(decimal valorretencaocofins)
        {
            this.ValorRetencaoCofins = valorretencaocofins;
            return Build();
        }
        public Registro35 ComBaseRetencaoPis(decimal baseretencaopis)
        {
            this.BaseRetencaoPis = baseretencaopis;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoPis(decimal aliquotaretencaopis)
        {
            this.AliquotaRetencaoPis = aliquotaretencaopis;
            return Build();
        }
        public Registro35 ComValorRetencaoPis(decimal valorretencaopis)
        {
            this.ValorRetencaoPis = valorretencaopis;
            return Build();
        }
        /// <summary>
        /// Takes a string; ObterLinha gives this value a one-character alphanumeric field, called
        /// with width argument 1 and space padding, rather than a numeric one.
        /// </summary>
        public Registro35 ComIrfEntradasControladoDpph(string irfentradascontroladodpph)
        {
            this.IrfEntradasControladoDpph = irfentradascontroladodpph;
            return Build();
        }
        /// <summary>
        /// Starts the ICMS/ST trio, which ObterLinha writes right after the one-character field.
        /// </summary>
        public Registro35 ComBaseRetencaoIcmsSt(decimal baseretencaoicmsst)
        {
            this.BaseRetencaoIcmsSt = baseretencaoicmsst;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoIcmsSt(decimal aliquotaretencaoicmsst)
        {
            this.AliquotaRetencaoIcmsSt = aliquotaretencaoicmsst;
            return Build();
        }
        public Registro35 ComValorRetencaoIcmsSt(decimal valorretencaoicmsst)
        {
            this.ValorRetencaoIcmsSt = valorretencaoicmsst;
            return Build();
        }
        /// <summary>
        /// Follows the same copy-returning pattern as the other Com methods, even though the
        /// property also has a public setter.
        /// </summary>
        public Registro35 ComBaseRetencaoFunrural(decimal baseretencaofunrural)
        {
            this.BaseRetencaoFunrural = baseretencaofunrural;
            return Build();
        }
        public Registro35 ComAliquotaRetencaoFunrural(decimal aliquotaretencaofunrural)
        {
            this.AliquotaRetencaoFunrural = aliquotaretencaofunrural;
            return Build();
        }

        #endregion

        /// <summary>
        /// Concatenates the record code and every value in a fixed order with no separators. A
        /// field's position in the line therefore depends on every field before it, and reordering
        /// or resizing one shifts all that follow. Amounts go through Formatos.FormatarNumerico
        /// with the arguments 2 and 12, and rates with 2 and 5.
        /// </summary>
        public string ObterLinha()
        {
            // The IRF, INSS, ISS, CSLL, COFINS and PIS groups come first, each as base, rate and
            // value. The alphanumeric field sits between the PIS and ICMS/ST groups. The Funrural
            // base and rate, then a blank filler requested with width 33 and space padding, close
            // the line.
            return string.Empty
                + Tipo //02 TIPO DE REGISTRO
                + Formatos.FormatarNumerico(BaseRetencaoIrf, 2, 12) //13 BASE RETENÇÃO IRF
                + Formatos.FormatarNumerico(AliquotaRetencaoIrf, 2, 5) //05 ALIQUOTA RETENÇÃO IRF
                + Formatos.FormatarNumerico(ValorRetencaoIrf, 2, 12) //13 VALOR RETENÇÃO IRF
                + Formatos.FormatarNumerico(BaseRetencaoInss, 2, 12) //13 BASE RETENÇÃO INSS
                + Formatos.FormatarNumerico(AliquotaRetencaoInss, 2, 5) //05 ALIQUOTA RETENÇÃO INSS
                + Formatos.FormatarNumerico(ValorRetencaoInss, 2, 12) //13 VALOR RETENÇÃO INSS
                + Formatos.FormatarNumerico(BaseRetencaoIss, 2, 12) //13 BASE RETENÇÃO ISS
                + Formatos.FormatarNumerico(AliquotaRetencaoIss, 2, 5) //05 ALIQUOTA RETENÇÃO ISS
                + Formatos.FormatarNumerico(ValorRetencaoIss, 2, 12) //13 VALOR RETENÇÃO ISS
                + Formatos.FormatarNumerico(BaseRetencaoCsll, 2, 12) //13 BASE RETENÇÃO CSLL
                + Formatos.FormatarNumerico(AliquotaRetencaoCsll, 2, 5) //05 ALIQUOTA RETENÇÃO CSLL
                + Formatos.FormatarNumerico(ValorRetencaoCsll, 2, 12) //13 VALOR RETENÇÃO CSLL
                + Formatos.FormatarNumerico(BaseRetencaoCofins, 2, 12) //13 BASE RETENÇÃO COFINS
                + Formatos.FormatarNumerico(AliquotaRetencaoCofins, 2, 5) //05 ALIQUOTA RETENÇÃO COFINS
                + Formatos.FormatarNumerico(ValorRetencaoCofins, 2, 12) //13 VALOR RETENÇÃO COFINS
                + Formatos.FormatarNumerico(BaseRetencaoPis, 2, 12) //13 BASE RETENÇÃO PIS
                + Formatos.FormatarNumerico(AliquotaRetencaoPis, 2, 5) //05 ALIQUOTA RETENÇÃO PIS
                + Formatos.FormatarNumerico(ValorRetencaoPis, 2, 12) //13 VALOR RETENÇÃO PIS
                + Formatos.FormatarAlfanumerico(IrfEntradasControladoDpph, 1, true, ' ') //01 IRF ENTRADAS CONTROLADO DPPH
                + Formatos.FormatarNumerico(BaseRetencaoIcmsSt, 2, 12) //13 BASE RETENÇÃO ICMS/ST
                + Formatos.FormatarNumerico(AliquotaRetencaoIcmsSt, 2, 5) //05 ALIQUOTA RETENÇÃO ICMS/ST
                + Formatos.FormatarNumerico(ValorRetencaoIcmsSt, 2, 12) //13 VALOR RETENÇÃO ICMS/ST
                + Formatos.FormatarNumerico(BaseRetencaoFunrural, 2, 12) //13 BASE RETENÇÃO FUNRURAL
                + Formatos.FormatarNumerico(AliquotaRetencaoFunrural, 2, 5) //05 ALIQUOTA RETENÇÃO FUNRURAL
                + Formatos.FormatarAlfanumerico("", 33, true, ' '); //FILLER
        }
    }
}
