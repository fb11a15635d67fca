/*
 * Models an RDT record and writes it as one fixed-order text line. The record holds a CFOP, an
 * amount, and matching COFINS and PIS blocks: CST, revenue, calculation type, base, percentage and
 * money rates, tax value, description and nature. Callers start from Criar and chain Com methods,
 * each of which sets one value on the current instance and returns a copy made by Build. The
 * nature values are kept as raw integers and only turned into output codes by
 * HelperNaturezaReceita, together with each tax's CST, when they are read.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;


namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Rdt : IRegistro
    {
        /// <summary>
        /// These raw nature values are set only by the constructor and by ComNaturezaPis and
        /// ComNaturezaCofins. No property returns them directly; callers see only the converted
        /// codes from NaturezaPis and NaturezaCofins.
        /// </summary>
        private int _naturezaPis;
        private int _naturezaCofins;

        private Rdt() { }

        /// <summary>
        /// Parameters follow the property order, with the COFINS block ahead of the PIS block and
        /// the two nature values last, COFINS first.
        /// </summary>
        private Rdt(
            int	cfop,
            decimal	quantidadereais,
            int	cstcofins,
            decimal	valorreceitacofins,
            string tipocalculocofins,
            decimal	basecalculocofins,
            decimal	aliquotacofinspercentual,
            decimal	aliquotacofinsreais,
            decimal	valorcofins,
            int	cstpis,
            decimal	valorreceitapis,
            string tipocalculopis,
            decimal basecalculopis,
            decimal	aliquotapispercentual,
            decimal	aliquotapisreais,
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


        /// <summary>
        /// Fixed tag that opens every line produced by ObterLinha.
        /// </summary>
        public string Tipo
            => "RDT";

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
        /// Computed on every read rather than stored, by passing the raw COFINS nature together
        /// with CstCofins to the helper. Because the CST is read at that moment, calling
        /// ComCstCofins after ComNaturezaCofins still affects the result.
        /// </summary>
        public string NaturezaCofins
            => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaCofins, this.CstCofins);

        /// <summary>
        /// Same conversion for PIS, pairing _naturezaPis with CstPis.
        /// </summary>
        public string NaturezaPis
            => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaPis, this.CstPis);

        /// <summary>
        /// The line is the RDT tag followed by 20 fields whose order defines the layout. Integers
        /// go through FormatarInteiro, every decimal goes through FormatarNumerico with 2 as its
        /// second argument, and strings go through FormatarAlfanumerico with an explicit length.
        /// The COFINS group comes before the PIS group, and the two descriptions and two nature
        /// codes come last, so inserting or moving a call shifts every field after it.
        /// </summary>
        public string ObterLinha()
            => this.Tipo +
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
                Formatos.FormatarAlfanumerico(this.NaturezaCofins, 3)+
                Formatos.FormatarAlfanumerico(this.NaturezaPis, 255);
        /// <summary>
        /// Copies all 20 values into a new instance in the constructor's positional order. Many
        /// neighbouring parameters are decimals, so a misplaced argument would compile and silently
        /// land in the wrong property. A new field must be added here, to the constructor and to
        /// ObterLinha.
        /// </summary>
        protected Rdt Build()
            => new Rdt(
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

        /// <summary>
        /// Starts an empty record: strings are null, numbers are zero, and both nature values stay
        /// zero until their Com methods run.
        /// </summary>
        public static Rdt Criar()
            => new Rdt();


        /// <summary>
        /// Like every Com method here, it changes the receiver before building the copy. In
        /// Rdt.Criar().ComCfop(x).ComCstPis(y), each step works on the previous step's copy, and
        /// the discarded intermediate instances also carry the changes.
        /// </summary>
        public Rdt ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }

        public Rdt ComQuantidadeReais(decimal quantidadereais)
        {
            this.QuantidadeReais = quantidadereais;
            return this.Build();
        }

        public Rdt ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;
            return this.Build();
        }

        public Rdt ComValorReceitaCofins(decimal valorreceitacofins)
        {
            this.ValorReceitaCofins = valorreceitacofins;
            return this.Build();
        }

        /// <summary>
        /// ObterLinha passes 1 as the length for this value, as it does for TipoCalculoPis.
        /// </summary>
        public Rdt ComTipoCalculoCofins(string tipocalculocofins)
        {
            this.TipoCalculoCofins = tipocalculocofins;
            return this.Build();
        }

        public Rdt ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }

        public Rdt ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }

        public Rdt ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            this.AliquotaCofinsReais = aliquotacofinsreais;
            return this.Build();
        }

        public Rdt ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }

        public Rdt ComCstPis(int cstpis)
        {
            this.CstPis = cstpis;
            return this.Build();
        }

        public Rdt ComValorReceitaPis(decimal valorreceitapis)
        {
            this.ValorReceitaPis = valorreceitapis;
            return this.Build();
        }

        public Rdt ComTipoCalculoPis(string tipocalculopis)
        {
            this.TipoCalculoPis = tipocalculopis;
            return this.Build();
        }

        public Rdt ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }

        public Rdt ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this.AliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }

        public Rdt ComAliquotaPisReais(decimal aliquotapisreais)
        {
            this.AliquotaPisReais = aliquotapisreais;
            return this.Build();
        }

        public Rdt ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }

        public Rdt ComDescricaoCofins(string descricaocofins)
        {
            this.DescricaoCofins = descricaocofins;
            return this.Build();
        }

        public Rdt ComDescricaoPis(string descricaopis)
        {
            this.DescricaoPis = descricaopis;
            return this.Build();
        }

        /// <summary>
        /// Stores only the raw integer. The code written to the line is derived later from this
        /// value and CstCofins through NaturezaCofins.
        /// </summary>
        public Rdt ComNaturezaCofins(int naturezacofins)
        {
            this._naturezaCofins = naturezacofins;
            return this.Build();
        }

        /// <summary>
        /// Mirrors ComNaturezaCofins for PIS, with NaturezaPis pairing this value with CstPis.
        /// </summary>
        public Rdt ComNaturezaPis(int naturezapis)
        {
            this._naturezaPis = naturezapis;
            return this.Build();
        }

    }
}
