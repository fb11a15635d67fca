/*
 * Builds one RCF line that summarises COFINS and PIS for a CFOP. For each tax it carries a CST,
 * revenue, calculation type, base, percentage and per-unit rates, tax amount, description and
 * nature-of-revenue code. Values are set through a Criar/Com chain; each call writes into the
 * current instance and returns a copy made by Build. The two nature codes are kept as integers and
 * converted only when read, using the matching CST. ObterLinha joins the RCF tag and all fields in
 * a fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    /// <summary>
    /// Unlike Pcc, nothing here is gated by regime or flags. Every field is always emitted, and the
    /// calculation type is whatever text the caller supplies.
    /// </summary>
    public class Rcf : IRegistro
    {
        /// <summary>
        /// Raw nature codes, read only by NaturezaPis and NaturezaCofins together with the matching
        /// CST.
        /// </summary>
        int _naturezaPis;
        int _naturezaCofins;

        /// <summary>
        /// Used only by Criar, so numbers start at zero and strings at null.
        /// </summary>
        private Rcf() { }

        /// <summary>
        /// Build relies on this parameter order, with COFINS values before PIS ones. Neighbours of
        /// the same type, such as the decimal rates and amounts, would still compile if swapped.
        /// </summary>
        private Rcf(
            int cfop,
            decimal quantidadereais,
            int cstcofins,
            decimal valorreceitacofins,
            string tipocalculocofins,
            decimal basecalculocofins,
            decimal aliquotacofinspercentual,
            decimal aliquotacofinsreais,
            decimal valorcofins,
            int cstpis,
            decimal valorreceitapis,
            string tipocalculopis,
            decimal basecalculopis,
            decimal aliquotapispercentual,
            decimal aliquotapisreais,
            decimal valorpis,
            string descricaocofins,
            string descricaopis,
            int naturezacofins,
            int naturezapis
        )
        {
            this.Cfop = cfop;
            this.QuantidadeReais = quantidadereais;
            this.CstCofins = cstcofins;
            this.ValorReceitaCofins = valorreceitacofins;
            this.TipoCalculoCofins = tipocalculocofins;
            this.BaseCalculoCofins = basecalculocofins;
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;
            this.AliquotaCofinsReais = aliquotacofinsreais;
            this.ValorCofins = valorcofins;
            this.CstPis = cstpis;
            this.ValorReceitaPis = valorreceitapis;
            this.TipoCalculoPis = tipocalculopis;
            this.BaseCalculoPis = basecalculopis;
            this.AliquotaPisPercentual = aliquotapispercentual;
            this.AliquotaPisReais = aliquotapisreais;
            this.ValorPis = valorpis;
            this.DescricaoCofins = descricaocofins;
            this.DescricaoPis = descricaopis;
            this._naturezaCofins = naturezacofins;
            this._naturezaPis = naturezapis;
        }

        public string Tipo => "RCF";
        public int Cfop { get; protected set; }
        public decimal QuantidadeReais { get; protected set; }
        /// <summary>
        /// Stored as int and written with FormatarInteiro, not through the left-zero helper that
        /// Pcc uses.
        /// </summary>
        public int CstCofins { get; protected set; }
        public decimal ValorReceitaCofins { get; protected set; }
        /// <summary>
        /// Free text from the caller, output through FormatarAlfanumerico(1).
        /// </summary>
        public string TipoCalculoCofins { get; protected set; }
        public decimal BaseCalculoCofins { get; protected set; }
        public decimal AliquotaCofinsPercentual { get; protected set; }
        public decimal AliquotaCofinsReais { get; protected set; }
        /// <summary>
        /// Kept as a decimal and formatted only in ObterLinha, unlike Pcc, which stores its
        /// PIS/COFINS amounts as preformatted text.
        /// </summary>
        public decimal ValorCofins { get; protected set; }
        public int CstPis { get; protected set; }
        public decimal ValorReceitaPis { get; protected set; }
        public string TipoCalculoPis { get; protected set; }
        public decimal BaseCalculoPis { get; protected set; }
        public decimal AliquotaPisPercentual { get; protected set; }
        public decimal AliquotaPisReais { get; protected set; }
        public decimal ValorPis { get; protected set; }
        /// <summary>
        /// Free text, written through FormatarAlfanumerico(255) in ObterLinha.
        /// </summary>
        public string DescricaoCofins { get; protected set; }
        public string DescricaoPis { get; protected set; }
        /// <summary>
        /// Computed on every read, so ComCstCofins and ComNaturezaCofins can be called in either
        /// order. The helper receives the nature code and the CST together.
        /// </summary>
        public string NaturezaCofins => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaCofins, this.CstCofins);
        public string NaturezaPis => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaPis, this.CstPis);

        /// <summary>
        /// The two descriptions and the PIS nature code are given 255 as the helper argument, and
        /// the COFINS nature code is given 3. Fields are joined with no separator, so changing any
        /// argument moves every later field.
        /// </summary>
        public string ObterLinha()
        {
            var retorno =
                Tipo +
                Cfop.FormatarInteiro() +
                QuantidadeReais.FormatarNumerico(2) +
                CstCofins.FormatarInteiro() +
                ValorReceitaCofins.FormatarNumerico(2) +
                TipoCalculoCofins.FormatarAlfanumerico(1) +
                BaseCalculoCofins.FormatarNumerico(2) +
                AliquotaCofinsPercentual.FormatarNumerico(2) +
                AliquotaCofinsReais.FormatarNumerico(2) +
                ValorCofins.FormatarNumerico(2) +
                CstPis.FormatarInteiro() +
                ValorReceitaPis.FormatarNumerico(2) +
                TipoCalculoPis.FormatarAlfanumerico(1) +
                BaseCalculoPis.FormatarNumerico(2) +
                AliquotaPisPercentual.FormatarNumerico(2) +
                AliquotaPisReais.FormatarNumerico(2) +
                ValorPis.FormatarNumerico(2) +
                DescricaoCofins.FormatarAlfanumerico(255) +
                DescricaoPis.FormatarAlfanumerico(255) +
                NaturezaCofins.FormatarAlfanumerico(3) +
                NaturezaPis.FormatarAlfanumerico(255)
            ;

            return retorno;
        }

        /// <summary>
        /// Copies every stored value, including the two private nature codes, into a new instance.
        /// </summary>
        protected Rcf Build()
        {
            return new Rcf(
                this.Cfop,
                this.QuantidadeReais,
                this.CstCofins,
                this.ValorReceitaCofins,
                this.TipoCalculoCofins,
                this.BaseCalculoCofins,
                this.AliquotaCofinsPercentual,
                this.AliquotaCofinsReais,
                this.ValorCofins,
                this.CstPis,
                this.ValorReceitaPis,
                this.TipoCalculoPis,
                this.BaseCalculoPis,
                this.AliquotaPisPercentual,
                this.AliquotaPisReais,
                this.ValorPis,
                this.DescricaoCofins,
                this.DescricaoPis,
                this._naturezaCofins,
                this._naturezaPis
            );
        }

        public static Rcf Criar() => new Rcf();

        /// <summary>
        /// Like every Com method, it writes into this instance and returns a fresh copy; later
        /// calls affect only that copy.
        /// </summary>
        public Rcf ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }

        public Rcf ComQuantidadeReais(decimal quantidadereais)
        {
            this.QuantidadeReais = quantidadereais;
            return this.Build();
        }

        public Rcf ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;
            return this.Build();
        }

        public Rcf ComValorReceitaCofins(decimal valorreceitacofins)
        {
            this.ValorReceitaCofins = valorreceitacofins;
            return this.Build();
        }

        public Rcf ComTipoCalculoCofins(string tipocalculocofins)
        {
            this.TipoCalculoCofins = tipocalculocofins;
            return this.Build();
        }

        public Rcf ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }

        public Rcf ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }

        public Rcf ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            this.AliquotaCofinsReais = aliquotacofinsreais;
            return this.Build();
        }

        /// <summary>
        /// Stored as given; the only formatting happens in ObterLinha through FormatarNumerico(2).
        /// </summary>
        public Rcf ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }

        public Rcf ComCstPis(int cstpis)
        {
            this.CstPis = cstpis;
            return this.Build();
        }

        public Rcf ComValorReceitaPis(decimal valorreceitapis)
        {
            this.ValorReceitaPis = valorreceitapis;
            return this.Build();
        }

        public Rcf ComTipoCalculoPis(string tipocalculopis)
        {
            this.TipoCalculoPis = tipocalculopis;
            return this.Build();
        }

        public Rcf ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }

        public Rcf ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this.AliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }

        public Rcf ComAliquotaPisReais(decimal aliquotapisreais)
        {
            this.AliquotaPisReais = aliquotapisreais;
            return this.Build();
        }

        public Rcf ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }

        public Rcf ComDescricaoCofins(string descricaocofins)
        {
            this.DescricaoCofins = descricaocofins;
            return this.Build();
        }

        public Rcf ComDescricaoPis(string descricaopis)
        {
            this.DescricaoPis = descricaopis;
            return this.Build();
        }


        /// <summary>
        /// Stores the raw code; conversion waits until NaturezaCofins is read.
        /// </summary>
        public Rcf ComNaturezaCofins(int naturezacofins)
        {
            this._naturezaCofins = naturezacofins;
            return this.Build();
        }

        /// <summary>
        /// Stores the raw code; NaturezaPis converts it using CstPis when read.
        /// </summary>
        public Rcf ComNaturezaPis(int naturezapis)
        {
            this._naturezaPis = naturezapis;
            return this.Build();
        }
    }
}
