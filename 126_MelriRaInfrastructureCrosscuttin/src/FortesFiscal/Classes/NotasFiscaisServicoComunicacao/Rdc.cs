/*
 * Produces the "RDC" record line: a CFOP and an amount, then a COFINS block and a PIS block, each
 * made of CST, revenue, calculation type, base, two rates and value, then two descriptions and two
 * natureza codes. It uses the same builder pattern as the other records. Criar gives an empty
 * object, and each Com setter assigns to the current object and returns a fresh Rdc built by Build
 * from all twenty stored values. The natureza values are kept as integers and converted to text
 * only when read, through HelperNaturezaReceita together with the matching CST, so the emitted
 * code depends on two setters.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    public class Rdc : IRegistro
    {
        /// <summary>
        /// Raw natureza inputs; they stay 0 until set, and 0 still goes through the conversion in
        /// NaturezaPis and NaturezaCofins.
        /// </summary>
        private int _naturezaPis = 0;
        private int _naturezaCofins = 0;

        private Rdc()
        {

        }

        /// <summary>
        /// The parameter order must match the argument order in Build. Many neighbouring parameters
        /// share the decimal or int type, so a swap would still compile and would put values into
        /// the wrong fields.
        /// </summary>
        private Rdc(int cfop, decimal quantidadereais, int cstcofins, decimal valorreceitacofins, string tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal aliquotacofinsreais, decimal valorcofins, int cstpis, decimal valorreceitapis, string tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, decimal aliquotapisreais, decimal valorpis, string descricaocofins, string descricaopis, int naturezacofins, int naturezapis)
        {
            Cfop = cfop;
            QuantidadeReais = quantidadereais;
            CstCofins = cstcofins;
            ValorReceitaCofins = valorreceitacofins;
            TipoCalculoCofins = tipocalculocofins;
            BaseCalculoCofins = basecalculocofins;
            AliquotaCofinsPercentual = aliquotacofinspercentual;
            AliquotaCofinsReais = aliquotacofinsreais;
            ValorCofins = valorcofins;
            CstPis = cstpis;
            ValorReceitaPis = valorreceitapis;
            TipoCalculoPis = tipocalculopis;
            BaseCalculoPis = basecalculopis;
            AliquotaPisPercentual = aliquotapispercentual;
            AliquotaPisReais = aliquotapisreais;
            ValorPis = valorpis;
            DescricaoCofins = descricaocofins;
            DescricaoPis = descricaopis;
            _naturezaCofins = naturezacofins;
            _naturezaPis = naturezapis;
        }

        public string Tipo
        {
            get
            {
                return "RDC";
            }
        }

        public int Cfop { get; protected set; }

        public decimal QuantidadeReais { get; protected set; }

        public int CstCofins { get; protected set; }

        public decimal ValorReceitaCofins { get; protected set; }

        public string TipoCalculoCofins { get; protected set; }

        public decimal BaseCalculoCofins { get; protected set; }

        public decimal AliquotaCofinsPercentual { get; protected set; }

        public decimal AliquotaCofinsReais { get; protected set; }

        public decimal ValorCofins { get; protected set; }

        public int CstPis { get; protected set; }

        public decimal ValorReceitaPis { get; protected set; }

        public string TipoCalculoPis { get; protected set; }

        public decimal BaseCalculoPis { get; protected set; }

        public decimal AliquotaPisPercentual { get; protected set; }

        public decimal AliquotaPisReais { get; protected set; }

        public decimal ValorPis { get; protected set; }

        public string DescricaoCofins { get; protected set; }

        public string DescricaoPis { get; protected set; }

        /// <summary>
        /// Computed on every read from _naturezaCofins and CstCofins, so calling ComCstCofins after
        /// ComNaturezaCofins still changes this value.
        /// </summary>
        public string NaturezaCofins
        {
            get
            {
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaCofins, CstCofins);
            }
        }

        /// <summary>
        /// Same conversion as NaturezaCofins, paired with CstPis instead of CstCofins.
        /// </summary>
        public string NaturezaPis
        {
            get
            {
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaPis, CstPis);
            }
        }

        /// <summary>
        /// Integers go through FormatarInteiro with no width argument, decimals through
        /// FormatarNumerico with argument 2, and text through FormatarAlfanumerico with the width
        /// shown. The sequence is the header fields, the COFINS block, the PIS block, the
        /// descriptions and then the natureza codes, and that order fixes each field's position in
        /// the line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarInteiro(Cfop) +
                   Formatos.FormatarNumerico(QuantidadeReais, 2) +
                   Formatos.FormatarInteiro(CstCofins) +
                   Formatos.FormatarNumerico(ValorReceitaCofins, 2) +
                   Formatos.FormatarAlfanumerico(TipoCalculoCofins, 1) +
                   Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                   Formatos.FormatarNumerico(AliquotaCofinsPercentual, 2) +
                   Formatos.FormatarNumerico(AliquotaCofinsReais, 2) +
                   Formatos.FormatarNumerico(ValorCofins, 2) +
                   Formatos.FormatarInteiro(CstPis) +
                   Formatos.FormatarNumerico(ValorReceitaPis, 2) +
                   Formatos.FormatarAlfanumerico(TipoCalculoPis, 1) +
                   Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                   Formatos.FormatarNumerico(AliquotaPisPercentual, 2) +
                   Formatos.FormatarNumerico(AliquotaPisReais, 2) +
                   Formatos.FormatarNumerico(ValorPis, 2) +
                   Formatos.FormatarAlfanumerico(DescricaoCofins, 255) +
                   Formatos.FormatarAlfanumerico(DescricaoPis, 255) +
                   Formatos.FormatarAlfanumerico(NaturezaCofins, 3) +
                   Formatos.FormatarAlfanumerico(NaturezaPis, 255);
        }

        #region Metodos Set

        /// <summary>
        /// The only route from a setter to a returned object. It passes the raw natureza integers,
        /// not the converted strings, so the copy converts again when read.
        /// </summary>
        protected Rdc Build()
        {
            return new Rdc(Cfop, QuantidadeReais, CstCofins, ValorReceitaCofins, TipoCalculoCofins, BaseCalculoCofins,
                           AliquotaCofinsPercentual, AliquotaCofinsReais, ValorCofins, CstPis,
                           ValorReceitaPis, TipoCalculoPis, BaseCalculoPis, AliquotaPisPercentual,
                           AliquotaPisReais, ValorPis, DescricaoCofins, DescricaoPis, _naturezaCofins, _naturezaPis);
        }

        /// <summary>
        /// Both constructors are private, so every Rdc begins here with zero numbers and null
        /// strings.
        /// </summary>
        public static Rdc Criar()
        {
            return new Rdc();
        }

        /// <summary>
        /// Every Com method follows this pattern: assign on the current instance, then return a new
        /// copy. The setters can be called in any order because the derived fields are worked out
        /// only when read.
        /// </summary>
        public Rdc ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Rdc ComQuantidadeReais(decimal quantidadereais)
        {
            QuantidadeReais = quantidadereais;
            return Build();
        }

        public Rdc ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }

        public Rdc ComValorReceitaCofins(decimal valorreceitacofins)
        {
            ValorReceitaCofins = valorreceitacofins;
            return Build();
        }

        public Rdc ComTipoCalculoCofins(string tipocalculocofins)
        {
            TipoCalculoCofins = tipocalculocofins;
            return Build();
        }

        public Rdc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Rdc ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            AliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Rdc ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            AliquotaCofinsReais = aliquotacofinsreais;
            return Build();
        }

        public Rdc ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        public Rdc ComCstPis(int cstpis)
        {
            CstPis = cstpis;
            return Build();
        }

        public Rdc ComValorReceitaPis(decimal valorreceitapis)
        {
            ValorReceitaPis = valorreceitapis;
            return Build();
        }

        public Rdc ComTipoCalculoPis(string tipocalculopis)
        {
            TipoCalculoPis = tipocalculopis;
            return Build();
        }

        public Rdc ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Rdc ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            AliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Rdc ComAliquotaPisReais(decimal aliquotapisreais)
        {
            AliquotaPisReais = aliquotapisreais;
            return Build();
        }

        public Rdc ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        public Rdc ComDescricaoCofins(string descricaocofins)
        {
            DescricaoCofins = descricaocofins;
            return Build();
        }

        public Rdc ComDescricaoPis(string descricaopis)
        {
            DescricaoPis = descricaopis;
            return Build();
        }

        public Rdc ComNaturezaCofins(int naturezacofins)
        {
            _naturezaCofins = naturezacofins;
            return Build();
        }

        public Rdc ComNaturezaPis(int naturezapis)
        {
            _naturezaPis = naturezapis;
            return Build();
        }

        #endregion Metodos Set
    }
}
