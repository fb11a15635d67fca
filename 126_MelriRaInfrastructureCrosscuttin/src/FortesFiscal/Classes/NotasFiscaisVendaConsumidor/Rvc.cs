/*
 * Builds the "RVC" record line, keyed by CFOP, with an amount and the COFINS and PIS calculation
 * data: CST, revenue, calculation type, base, percentage and per-unit rates, value, description
 * and nature code. Criar starts empty, and each Com* sets one value on the current instance before
 * Build copies everything into a new Rvc, so chained calls accumulate state. Unlike Pnc there are
 * no regime or Simples Nacional flags: every column is always written in ObterLinha's fixed order.
 * Only the two nature columns are derived, each through the nature-of-revenue helper combined with
 * the matching CST.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    public class Rvc : Interfaces.IRegistro
    {
        /// <summary>
        /// Raw nature codes, exposed only through NaturezaPis and NaturezaCofins, which translate
        /// them together with the CST.
        /// </summary>
        private Int32 _naturezaPis;
        private Int32 _naturezaCofins;

        private Rvc() { }
        /// <summary>
        /// Used by Build. The parameter order runs through the COFINS block, the PIS block, the
        /// descriptions, then the natures with COFINS before PIS, and it must match the Build call.
        /// </summary>
        private Rvc(Int32 cfop, decimal quantidadereais, Int32 cstcofins, decimal valorreceitacofins, String tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal aliquotacofinsreais, decimal valorcofins, Int32 cstpis, decimal valorreceitapis, String tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, decimal aliquotapisreais, decimal valorpis, String descricaocofins, String descricaopis, Int32 naturezacofins, Int32 naturezapis)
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

        public String Tipo
        {
            get { return "RVC"; }
        }

        public Int32 Cfop { get; protected set; }

        public decimal QuantidadeReais { get; protected set; }

        public Int32 CstCofins { get; protected set; }

        public decimal ValorReceitaCofins { get; protected set; }

        /// <summary>
        /// Written exactly as the caller supplies it; unlike Pnc, nothing here derives it from a
        /// flag or checks its value.
        /// </summary>
        public String TipoCalculoCofins { get; protected set; }

        public decimal BaseCalculoCofins { get; protected set; }

        public decimal AliquotaCofinsPercentual { get; protected set; }

        public decimal AliquotaCofinsReais { get; protected set; }

        public decimal ValorCofins { get; protected set; }

        public Int32 CstPis { get; protected set; }

        public decimal ValorReceitaPis { get; protected set; }

        public String TipoCalculoPis { get; protected set; }

        public decimal BaseCalculoPis { get; protected set; }

        public decimal AliquotaPisPercentual { get; protected set; }

        public decimal AliquotaPisReais { get; protected set; }

        public decimal ValorPis { get; protected set; }

        public String DescricaoCofins { get; protected set; }

        public String DescricaoPis { get; protected set; }

        /// <summary>
        /// Has no zero check, unlike Pnc: a code of 0 still goes to the helper with CstCofins, and
        /// whatever the helper returns lands in the line.
        /// </summary>
        public String NaturezaCofins
        {
            get { return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaCofins, CstCofins); }
        }

        public String NaturezaPis
        {
            get { return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaPis, CstPis); }
        }
        
        /// <summary>
        /// CFOP and the CSTs use FormatarInteiro, amounts and rates use FormatarNumerico with 2,
        /// and text uses FormatarAlfanumerico with its size argument. Both nature columns are
        /// recomputed on each call, so the current CSTs apply. Moving a piece shifts every later
        /// column.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                + Formatos.FormatarInteiro(Cfop)
                + Formatos.FormatarNumerico(QuantidadeReais, 2)
                + Formatos.FormatarInteiro(CstCofins)
                + Formatos.FormatarNumerico(ValorReceitaCofins, 2)
                + Formatos.FormatarAlfanumerico(TipoCalculoCofins, 1)
                + Formatos.FormatarNumerico(BaseCalculoCofins, 2)
                + Formatos.FormatarNumerico(AliquotaCofinsPercentual, 2)
                + Formatos.FormatarNumerico(AliquotaCofinsReais, 2)
                + Formatos.FormatarNumerico(ValorCofins, 2)
                + Formatos.FormatarInteiro(CstPis)
                + Formatos.FormatarNumerico(ValorReceitaPis, 2)
                + Formatos.FormatarAlfanumerico(TipoCalculoPis, 1)
                + Formatos.FormatarNumerico(BaseCalculoPis, 2)
                + Formatos.FormatarNumerico(AliquotaPisPercentual, 2)
                + Formatos.FormatarNumerico(AliquotaPisReais, 2)
                + Formatos.FormatarNumerico(ValorPis, 2)
                + Formatos.FormatarAlfanumerico(DescricaoCofins, 255)
                + Formatos.FormatarAlfanumerico(DescricaoPis, 255)
                + Formatos.FormatarAlfanumerico(NaturezaCofins, 3)
                + Formatos.FormatarAlfanumerico(NaturezaPis, 255);
        }

        /// <summary>
        /// Copies all twenty values. A new property must be added here and to the constructor, or
        /// the next Com* call loses it.
        /// </summary>
        protected Rvc Build()
        {
            return new Rvc(Cfop, QuantidadeReais, CstCofins, ValorReceitaCofins, TipoCalculoCofins, BaseCalculoCofins, AliquotaCofinsPercentual, AliquotaCofinsReais, ValorCofins, CstPis, ValorReceitaPis, TipoCalculoPis, BaseCalculoPis, AliquotaPisPercentual, AliquotaPisReais, ValorPis, DescricaoCofins, DescricaoPis, _naturezaCofins, _naturezaPis);
        }

        public static Rvc Criar()
        {
            return new Rvc();
        }

        /// <summary>
        /// Sets the value on this instance and then copies it, so earlier references share the
        /// change.
        /// </summary>
        public Rvc ComCfop(Int32 cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Rvc ComQuantidadeReais(decimal quantidadereais)
        {
            QuantidadeReais = quantidadereais;
            return Build();
        }

        /// <summary>
        /// CstCofins also feeds NaturezaCofins, but the lookup runs at read time, so ComCstCofins
        /// and ComNaturezaCofins can come in either order.
        /// </summary>
        public Rvc ComCstCofins(Int32 cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }

        public Rvc ComValorReceitaCofins(decimal valorreceitacofins)
        {
            ValorReceitaCofins = valorreceitacofins;
            return Build();
        }

        /// <summary>
        /// Free text written into the line with size argument 1.
        /// </summary>
        public Rvc ComTipoCalculoCofins(String tipocalculocofins)
        {
            TipoCalculoCofins = tipocalculocofins;
            return Build();
        }

        public Rvc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Rvc ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            AliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Rvc ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            AliquotaCofinsReais = aliquotacofinsreais;
            return Build();
        }

        public Rvc ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        public Rvc ComCstPis(Int32 cstpis)
        {
            CstPis = cstpis;
            return Build();
        }

        public Rvc ComValorReceitaPis(decimal valorreceitapis)
        {
            ValorReceitaPis = valorreceitapis;
            return Build();
        }

        public Rvc ComTipoCalculoPis(String tipocalculopis)
        {
            TipoCalculoPis = tipocalculopis;
            return Build();
        }

        public Rvc ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Rvc ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            AliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Rvc ComAliquotaPisReais(decimal aliquotapisreais)
        {
            AliquotaPisReais = aliquotapisreais;
            return Build();
        }

        public Rvc ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        /// <summary>
        /// Each description is written with size argument 255.
        /// </summary>
        public Rvc ComDescricaoCofins(String descricaocofins)
        {
            DescricaoCofins = descricaocofins;
            return Build();
        }

        public Rvc ComDescricaoPis(String descricaopis)
        {
            DescricaoPis = descricaopis;
            return Build();
        }

        /// <summary>
        /// Stored raw and translated only when NaturezaCofins is read.
        /// </summary>
        public Rvc ComNaturezaCofins(Int32 naturezacofins)
        {
            _naturezaCofins = naturezacofins;
            return Build();
        }

        /// <summary>
        /// Stored raw and translated with CstPis only when NaturezaPis is read.
        /// </summary>
        public Rvc ComNaturezaPis(Int32 naturezapis)
        {
            _naturezaPis = naturezapis;
            return Build();
        }
    }
}
