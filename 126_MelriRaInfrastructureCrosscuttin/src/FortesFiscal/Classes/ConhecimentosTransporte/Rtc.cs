/*
 * Represents the RTC record, which carries the CFOP, an amount in reais, and paired COFINS and PIS
 * tax data: CST, revenue, calculation type, base, percentage and reais rates, tax value,
 * description and nature code. It writes all of these as one pipe-delimited line. Values enter
 * through Criar and chained Com methods; each sets the value on the instance it is called on and
 * returns a copy built from every field, including the two private nature fields. The nature
 * columns are not stored as text. They are derived from the raw nature number and the matching CST
 * when the line is written, so the order of the ComNatureza and ComCst calls does not matter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Rtc : IRegistro
    {
        /// <summary>
        /// Raw nature numbers as received from ComNaturezaPis and ComNaturezaCofins. They are read
        /// only through the Natureza properties, which turn them into output text.
        /// </summary>
        private int _naturezaPis;
        private int _naturezaCofins;

        private Rtc()
        {
        }

        /// <summary>
        /// The parameters list COFINS values before PIS, and the COFINS nature before the PIS
        /// nature, while the fields are declared the other way round. Build must follow this
        /// parameter order.
        /// </summary>
        private Rtc(int cfop, decimal quantidadereais, int cstcofins, decimal valorreceitacofins, string tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal aliquotacofinsreais, decimal valorcofins, int cstpis, decimal valorreceitapis, string tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, decimal aliquotapisreais, decimal valorpis, string descricaocofins, string descricaopis, int naturezacofins, int naturezapis)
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

        public string Tipo => "RTC";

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
        /// Computed on each read from the stored nature number and CstCofins, so a later
        /// ComCstCofins changes the written code even if ComNaturezaCofins came first.
        /// </summary>
        public string NaturezaCofins => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaCofins, CstCofins);

        /// <summary>
        /// Same derivation for PIS, using _naturezaPis with CstPis.
        /// </summary>
        public string NaturezaPis => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaPis, CstPis);

        public string ObterLinha()
        {
            // The column order is fixed: CFOP, the amount, then the full COFINS group, then the
            // full PIS group, then both descriptions and both nature codes. Cfop and the CST
            // values go through FormatarInteiro, and decimals through the two-decimal overload.
            // Text fields are cut to the shown widths, e.g. a TipoCalculoCofins of "AB" is written
            // as "A".
            return $""
                    + $"{Tipo}"
                    + $"{Cfop.FormatarInteiro()}"
                    + $"{QuantidadeReais.FormatarNumerico()}"
                    + $"{CstCofins.FormatarInteiro()}"
                    + $"{ValorReceitaCofins.FormatarNumerico()}"
                    + $"{TipoCalculoCofins.FormatarAlfanumerico(1)}"
                    + $"{BaseCalculoCofins.FormatarNumerico()}"
                    + $"{AliquotaCofinsPercentual.FormatarNumerico()}"
                    + $"{AliquotaCofinsReais.FormatarNumerico()}"
                    + $"{ValorCofins.FormatarNumerico()}"
                    + $"{CstPis.FormatarInteiro()}"
                    + $"{ValorReceitaPis.FormatarNumerico()}"
                    + $"{TipoCalculoPis.FormatarAlfanumerico(1)}"
                    + $"{BaseCalculoPis.FormatarNumerico()}"
                    + $"{AliquotaPisPercentual.FormatarNumerico()}"
                    + $"{AliquotaPisReais.FormatarNumerico()}"
                    + $"{ValorPis.FormatarNumerico()}"
                    + $"{DescricaoCofins.FormatarAlfanumerico(255)}"
                    + $"{DescricaoPis.FormatarAlfanumerico(255)}"
                    + $"{NaturezaCofins.FormatarAlfanumerico(3)}"
                    + $"{NaturezaPis.FormatarAlfanumerico(255)}"
                ;
        }

        protected Rtc Build()
        {
            // This call takes twenty arguments, many of them decimals or ints in neighbouring
            // positions, so a swap here still compiles but puts values into the wrong columns of
            // every copy. A new field must be added both here and in the constructor, or chained
            // Com calls will drop it.
            return new Rtc(Cfop, QuantidadeReais, CstCofins, ValorReceitaCofins, TipoCalculoCofins, BaseCalculoCofins, AliquotaCofinsPercentual, AliquotaCofinsReais, ValorCofins, CstPis, ValorReceitaPis, TipoCalculoPis, BaseCalculoPis, AliquotaPisPercentual, AliquotaPisReais, ValorPis, DescricaoCofins, DescricaoPis, _naturezaCofins, _naturezaPis);
        }

        public static Rtc Criar()
        {
            return new Rtc();
        }

        /// <summary>
        /// Each Com method also changes this instance, so a reference taken earlier in a chain sees
        /// the new value as well.
        /// </summary>
        public Rtc ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Rtc ComQuantidadeReais(decimal quantidadereais)
        {
            QuantidadeReais = quantidadereais;
            return Build();
        }

        public Rtc ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }

        public Rtc ComValorReceitaCofins(decimal valorreceitacofins)
        {
            ValorReceitaCofins = valorreceitacofins;
            return Build();
        }

        public Rtc ComTipoCalculoCofins(string tipocalculocofins)
        {
            TipoCalculoCofins = tipocalculocofins;
            return Build();
        }

        public Rtc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Rtc ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            AliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Rtc ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            AliquotaCofinsReais = aliquotacofinsreais;
            return Build();
        }

        public Rtc ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        public Rtc ComCstPis(int cstpis)
        {
            CstPis = cstpis;
            return Build();
        }

        public Rtc ComValorReceitaPis(decimal valorreceitapis)
        {
            ValorReceitaPis = valorreceitapis;
            return Build();
        }

        public Rtc ComTipoCalculoPis(string tipocalculopis)
        {
            TipoCalculoPis = tipocalculopis;
            return Build();
        }

        public Rtc ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Rtc ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            AliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Rtc ComAliquotaPisReais(decimal aliquotapisreais)
        {
            AliquotaPisReais = aliquotapisreais;
            return Build();
        }

        public Rtc ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        public Rtc ComDescricaoCofins(string descricaocofins)
        {
            DescricaoCofins = descricaocofins;
            return Build();
        }

        public Rtc ComDescricaoPis(string descricaopis)
        {
            DescricaoPis = descricaopis;
            return Build();
        }

        /// <summary>
        /// Stores only the raw number. The NaturezaCofins text is worked out later from it and
        /// CstCofins.
        /// </summary>
        public Rtc ComNaturezaCofins(int naturezacofins)
        {
            _naturezaCofins = naturezacofins;
            return Build();
        }

        public Rtc ComNaturezaPis(int naturezapis)
        {
            _naturezaPis = naturezapis;
            return Build();
        }
    }
}
