/*
 * Builds the RTD record, which carries a CFOP, an amount and matching COFINS and PIS blocks (CST,
 * revenue, calculation type, base, percent and currency rates, tax value, description and revenue
 * nature), and renders it as one line through ObterLinha. Records start empty from Criar and are
 * filled by chained Com calls. Each call sets one value on the current instance and returns a copy
 * from Build. The two nature codes are kept as raw integers and turned into text only when read,
 * together with the CST of the same tax.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Rtd : Interfaces.IRegistro
    {
        /// <summary>
        /// Raw nature codes as given to ComNaturezaPis and ComNaturezaCofins; they have no public
        /// getter and reach the output only through the NaturezaPis and NaturezaCofins conversions.
        /// </summary>
        private int _naturezaPis;
        private int _naturezaCofins;

        private Rtd()
        {
        }

        /// <summary>
        /// Called only by Build, so this parameter order must match the order in which Build passes
        /// the values; the two nature codes come last, COFINS before PIS.
        /// </summary>
        private Rtd(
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
            int naturezapis)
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

        public string Tipo
        {
            get
            {
                return "RTD";
            }
        }

        /// <summary>
        /// Until a Com method sets them, numeric properties are zero and string properties are
        /// null, because Criar uses the empty constructor.
        /// </summary>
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
        /// Computed on every read from the stored COFINS nature and the current CstCofins, so
        /// ComNaturezaCofins and ComCstCofins may be called in either order; the conversion itself
        /// belongs to HelperNaturezaReceita.
        /// </summary>
        public string NaturezaCofins
        {
            get
            {
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaCofins, this.CstCofins);
            }
        }

        /// <summary>
        /// Same read-time conversion as NaturezaCofins, pairing the PIS nature with CstPis.
        /// </summary>
        public string NaturezaPis
        {
            get
            {
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaPis, this.CstPis);
            }
        }

        /// <summary>
        /// Appends twenty formatted fields after the RTD tag: CFOP and amount, the COFINS block,
        /// the PIS block, the two descriptions and the two converted nature codes. No separator is
        /// added here, so this order and the arguments given to Formatos define the line layout.
        /// </summary>
        public string ObterLinha()
        {
            string linhaMontado = this.Tipo +
                Formatos.FormatarInteiro(this.Cfop) +
                Formatos.FormatarNumerico(this.QuantidadeReais, 2) +
                Formatos.FormatarInteiro(this.CstCofins) +
                Formatos.FormatarNumerico(this.ValorReceitaCofins, 2) +
                Formatos.FormatarAlfanumerico(this.TipoCalculoCofins, 1) +
                Formatos.FormatarNumerico(this.BaseCalculoCofins, 2) +
                Formatos.FormatarNumerico(this.AliquotaCofinsPercentual, 2) +
                Formatos.FormatarNumerico(this.AliquotaCofinsReais, 2) +
                Formatos.FormatarNumerico(this.ValorCofins, 2) +
                Formatos.FormatarInteiro(this.CstPis) +
                Formatos.FormatarNumerico(this.ValorReceitaPis, 2) +
                Formatos.FormatarAlfanumerico(this.TipoCalculoPis, 1) +
                Formatos.FormatarNumerico(this.BaseCalculoPis, 2) +
                Formatos.FormatarNumerico(this.AliquotaPisPercentual, 2) +
                Formatos.FormatarNumerico(this.AliquotaPisReais, 2) +
                Formatos.FormatarNumerico(this.ValorPis, 2) +
                Formatos.FormatarAlfanumerico(this.DescricaoCofins, 255) +
                Formatos.FormatarAlfanumerico(this.DescricaoPis, 255) +
                Formatos.FormatarAlfanumerico(this.NaturezaCofins, 3) +
                Formatos.FormatarAlfanumerico(this.NaturezaPis, 255);

            return linhaMontado;
        }

        /// <summary>
        /// Copies all twenty stored values, private nature codes included, into a new instance; a
        /// field added to the class but left out here or in the constructor is lost at the next Com
        /// call.
        /// </summary>
        protected Rtd Build()
        {
            return new Rtd(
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
                this._naturezaPis);
        }

        /// <summary>
        /// Starting point of every chain; the returned instance has every value at its default.
        /// </summary>
        public static Rtd Criar()
        {
            return new Rtd();
        }

        /// <summary>
        /// Worked chain: Criar() gives a; a.ComCfop(1234) sets a.Cfop and returns copy b with Cfop
        /// 1234; b.ComCstPis(1) sets b.CstPis and returns c holding both values, while a keeps only
        /// the CFOP. Every Com method mutates its receiver as well as returning a copy.
        /// </summary>
        public Rtd ComCfop(int cfop)
        {
            this.Cfop = cfop;

            return this.Build();
        }

        public Rtd ComQuantidadeReais(decimal quantidadereais)
        {
            this.QuantidadeReais = quantidadereais;

            return this.Build();
        }

        /// <summary>
        /// Also changes the result of NaturezaCofins, which reads CstCofins at each call.
        /// </summary>
        public Rtd ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;

            return this.Build();
        }

        public Rtd ComValorReceitaCofins(decimal valorreceitacofins)
        {
            this.ValorReceitaCofins = valorreceitacofins;

            return this.Build();
        }

        /// <summary>
        /// Stored unchecked; nothing in this class limits its length, and only the formatting in
        /// ObterLinha handles it.
        /// </summary>
        public Rtd ComTipoCalculoCofins(string tipocalculocofins)
        {
            this.TipoCalculoCofins = tipocalculocofins;

            return this.Build();
        }

        public Rtd ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;

            return this.Build();
        }

        public Rtd ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;

            return this.Build();
        }

        public Rtd ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            this.AliquotaCofinsReais = aliquotacofinsreais;

            return this.Build();
        }

        public Rtd ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;

            return this.Build();
        }

        /// <summary>
        /// Also changes the result of NaturezaPis, which reads CstPis at each call.
        /// </summary>
        public Rtd ComCstPis(int cstpis)
        {
            this.CstPis = cstpis;

            return this.Build();
        }

        public Rtd ComValorReceitaPis(decimal valorreceitapis)
        {
            this.ValorReceitaPis = valorreceitapis;

            return this.Build();
        }

        public Rtd ComTipoCalculoPis(string tipocalculopis)
        {
            this.TipoCalculoPis = tipocalculopis;

            return this.Build();
        }

        public Rtd ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;

            return this.Build();
        }

        public Rtd ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this.AliquotaPisPercentual = aliquotapispercentual;

            return this.Build();
        }

        public Rtd ComAliquotaPisReais(decimal aliquotapisreais)
        {
            this.AliquotaPisReais = aliquotapisreais;

            return this.Build();
        }

        public Rtd ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;

            return this.Build();
        }

        public Rtd ComDescricaoCofins(string descricaocofins)
        {
            this.DescricaoCofins = descricaocofins;

            return this.Build();
        }

        public Rtd ComDescricaoPis(string descricaopis)
        {
            this.DescricaoPis = descricaopis;

            return this.Build();
        }

        /// <summary>
        /// Stores the raw code only; it becomes text through HelperNaturezaReceita when
        /// NaturezaCofins is read, for instance inside ObterLinha.
        /// </summary>
        public Rtd ComNaturezaCofins(int naturezacofins)
        {
            this._naturezaCofins = naturezacofins;

            return Build();
        }

        /// <summary>
        /// Stores the raw PIS code, which NaturezaPis later converts together with CstPis.
        /// </summary>
        public Rtd ComNaturezaPis(int naturezapis)
        {
            this._naturezaPis = naturezapis;

            return Build();
        }
    }
}
