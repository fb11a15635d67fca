/*
 * Builds one "SOLRETOR" text line with a CFOP, an amount and two parallel tax blocks, one for
 * COFINS and one for PIS. Each block has a CST, revenue, calculation type, base, percentage and
 * money rates, tax value, description and nature. A caller starts from Criar and chains the Com
 * methods. Each one sets a value on the current object and returns a new copy made by Build, so
 * the last object in the chain holds every value set so far. ObterLinha then joins the type tag
 * and all fields through Formatos in one fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    /// <summary>
    /// Tax summary record for COFINS and PIS per CFOP, rendered as the "SOLRETOR" line. The nature codes
    /// are stored as raw integers and mapped only when the line is built.
    /// </summary>
    public class Solretor: IRegistro
    {
        /// <summary>
        /// Raw nature numbers for each tax. Only Build and the two Natureza properties read them,
        /// so the public surface shows just the mapped string.
        /// </summary>
        private int _naturezaPis;
        private int _naturezaCofins;

        private Solretor() { }

        private Solretor(int cfop, decimal quantidadereais, int cstcofins, decimal valorreceitacofins, 
            string tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual,
            decimal aliquotacofinsreais, decimal valorcofins, int cstpis, decimal valorreceitapis, 
            string tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, 
            decimal aliquotapisreais, decimal valorpis, string descricaocofins, string descricaopis, int naturezacofins, int naturezapis)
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

        public string Tipo => "SOLRETOR";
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
        /// Computed on every read from the raw nature number and CstCofins together. A later
        /// ComCstCofins can therefore change the resulting code even when the nature number stays
        /// the same, and ComCstCofins and ComNaturezaCofins may be called in either order.
        /// </summary>
        public string NaturezaCofins => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaCofins, CstCofins);
        /// <summary>
        /// Same rule for PIS: the mapping reads _naturezaPis together with CstPis at the moment of
        /// the read.
        /// </summary>
        public string NaturezaPis => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaPis, CstPis);

        /// <summary>
        /// Rebuilds the whole string from current values on each call. The column layout is the
        /// order of the terms below: CFOP and both CSTs go through FormatarInteiro, amounts and
        /// rates through FormatarNumerico with 2, and texts through FormatarAlfanumerico with the
        /// width given. Moving or dropping a term shifts every later column. Fields never set reach
        /// the formatters as zero or null.
        /// </summary>
        public string ObterLinha()
        {
            var linha = Tipo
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

            return linha;
        }

        /// <summary>
        /// Copies every property and both raw nature fields into a new object through the private
        /// constructor. A new field must be added to that constructor, to this call and to
        /// ObterLinha, or each Com call drops it from the copy it returns.
        /// </summary>
        protected Solretor Build()
        {
            var objeto = new Solretor(Cfop, QuantidadeReais, CstCofins, ValorReceitaCofins, TipoCalculoCofins, 
                BaseCalculoCofins, AliquotaCofinsPercentual, AliquotaCofinsReais, ValorCofins, CstPis, 
                ValorReceitaPis, TipoCalculoPis, BaseCalculoPis, AliquotaPisPercentual, AliquotaPisReais, 
                ValorPis, DescricaoCofins, DescricaoPis, _naturezaCofins, _naturezaPis);
            return objeto;
        }

        /// <summary>
        /// Starts with every number at zero, every string null and both nature numbers at zero.
        /// </summary>
        public static Solretor Criar()
        {
            var objeto = new Solretor();
            return objeto;
        }

        /// <summary>
        /// Every Com method follows this shape. For example, var a = Solretor.Criar(); var b =
        /// a.ComCfop(5102); leaves 5102 in both a and b. A following b.ComValorPis(10m) changes
        /// only b and its new copy, so keep the last returned object.
        /// </summary>
        public Solretor ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Solretor ComQuantidadeReais(decimal quantidadereais)
        {
            QuantidadeReais = quantidadereais;
            return Build();
        }

        /// <summary>
        /// Besides the CST column, this changes what NaturezaCofins yields, since that mapping
        /// reads CstCofins.
        /// </summary>
        public Solretor ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }

        public Solretor ComValorReceitaCofins(decimal valorreceitacofins)
        {
            ValorReceitaCofins = valorreceitacofins;
            return Build();
        }

        /// <summary>
        /// Written with width 1 in the line; the value is stored as given, with no check on its
        /// length.
        /// </summary>
        public Solretor ComTipoCalculoCofins(string tipocalculocofins)
        {
            TipoCalculoCofins = tipocalculocofins;
            return Build();
        }

        public Solretor ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Solretor ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            AliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Solretor ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            AliquotaCofinsReais = aliquotacofinsreais;
            return Build();
        }

        public Solretor ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        /// <summary>
        /// Also feeds the NaturezaPis mapping.
        /// </summary>
        public Solretor ComCstPis(int cstpis)
        {
            CstPis = cstpis;
            return Build();
        }

        public Solretor ComValorReceitaPis(decimal valorreceitapis)
        {
            ValorReceitaPis = valorreceitapis;
            return Build();
        }

        public Solretor ComTipoCalculoPis(string tipocalculopis)
        {
            TipoCalculoPis = tipocalculopis;
            return Build();
        }

        public Solretor ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Solretor ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            AliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Solretor ComAliquotaPisReais(decimal aliquotapisreais)
        {
            AliquotaPisReais = aliquotapisreais;
            return Build();
        }

        public Solretor ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        public Solretor ComDescricaoCofins(string descricaocofins)
        {
            DescricaoCofins = descricaocofins;
            return Build();
        }

        public Solretor ComDescricaoPis(string descricaopis)
        {
            DescricaoPis = descricaopis;
            return Build();
        }

        /// <summary>
        /// Stores the number unchanged; whatever CstCofins holds when the line is built decides the
        /// code it maps to.
        /// </summary>
        public Solretor ComNaturezaCofins(int naturezacofins)
        {
            _naturezaCofins = naturezacofins;
            return Build();
        }

        public Solretor ComNaturezaPis(int naturezapis)
        {
            _naturezaPis = naturezapis;
            return Build();
        }
    }
}
