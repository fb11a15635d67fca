/*
 * Builds the fixed-layout "RCP" line, carrying totals by CFOP with the PIS and COFINS CST, base,
 * rates and values, plus descriptions and nature-of-revenue codes. It is built the same way as the
 * other records: Criar() gives an empty instance, each Com* call sets one value on it and returns
 * a full copy from Build, and ObterLinha writes all fields in a fixed order. Unlike PCE, no regime
 * or flag gates any column here. Every value is written as the caller supplied it, and
 * TipoCalculoCofins and TipoCalculoPis are taken as ready-made strings.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Rcp : IRegistro
    {

        /// <summary>
        /// These raw nature codes are not public. They are exposed only through NaturezaPis and
        /// NaturezaCofins, which convert them with the matching CST.
        /// </summary>
        private int _naturezaPis;
        private int _naturezaCofins;

        private Rcp()
        {
        }

        /// <summary>
        /// Used only by Build. Every field, including the two private nature codes, must appear
        /// here for the copy to be complete.
        /// </summary>
        private Rcp(int cfop, decimal quantidadereais, int cstcofins, decimal valorreceitacofins, string tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal aliquotacofinsreais, decimal valorcofins, int cstpis, decimal valorreceitapis, string tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, decimal aliquotapisreais, decimal valorpis, string descricaocofins, string descricaopis, int naturezacofins, int naturezapis)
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

        //TAMANHO FIXO: 3
        public string Tipo
        {
            get { return "RCP"; }
        }

        //INTEIRO: 4
        public int Cfop { get; protected set; }

        //DECIMAL: 10.2
        public decimal QuantidadeReais { get; protected set; }

        //INTEIRO: 2
        public int CstCofins { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorReceitaCofins { get; protected set; }

        //TAMANHO FIXO: 1
        public string TipoCalculoCofins { get; protected set; }

        //DECIMAL: 10.2
        public decimal BaseCalculoCofins { get; protected set; }

        //DECIMAL: 5.2
        public decimal AliquotaCofinsPercentual { get; protected set; }

        //DECIMAL: 5.2
        public decimal AliquotaCofinsReais { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorCofins { get; protected set; }

        //INTEIRO: 2
        public int CstPis { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorReceitaPis { get; protected set; }

        //TAMANHO FIXO: 1
        public string TipoCalculoPis { get; protected set; }

        //DECIMAL: 10.2
        public decimal BaseCalculoPis { get; protected set; }

        //DECIMAL: 5.2
        public decimal AliquotaPisPercentual { get; protected set; }

        //DECIMAL: 5.2
        public decimal AliquotaPisReais { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorPis { get; protected set; }

        //TAMANHO VARIÁVEL ATÉ: 255
        public string DescricaoCofins { get; protected set; }

        //TAMANHO VARIÁVEL ATÉ: 255
        public string DescricaoPis { get; protected set; }

        //TAMANHO FIXO: 3
        public string NaturezaCofins
        {
            // Worked out on each read from the stored code and the current CstCofins. Calling
            // ComCstCofins after ComNaturezaCofins therefore still changes the output.
            get { return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaCofins, this.CstCofins); }
        }

        //TAMANHO FIXO: 3
        public string NaturezaPis
        {
            // The same conversion as NaturezaCofins, but it uses the PIS nature code and CstPis.
            get { return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaPis, this.CstPis); }
        }

        public string ObterLinha()
        {
            // The concatenation order sets the column positions, since nothing separates the
            // fields. The CSTs go through FormatarInteiro with no width argument. All amounts and
            // rates use 2 decimals, whatever the layout comments say about their total length. The
            // descriptions are passed with width 255 and the nature codes with width 3.
            return this.Tipo +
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
                   Formatos.FormatarAlfanumerico(this.NaturezaPis, 3);
        }

        protected Rcp Build()
        {
            // Copies every property and both private nature fields into a new instance. The Com*
            // method that calls it has already changed the current instance as well.
            return new Rcp(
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
        /// <summary>
        /// The starting point of the chain: strings are null and numbers are zero until set.
        /// </summary>
        public static Rcp Criar()
        {
            return new Rcp();
        }
        public Rcp ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }
        public Rcp ComQuantidadeReais(decimal quantidadereais)
        {
            this.QuantidadeReais = quantidadereais;
            return this.Build();
        }
        public Rcp ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;
            return this.Build();
        }
        public Rcp ComValorReceitaCofins(decimal valorreceitacofins)
        {
            this.ValorReceitaCofins = valorreceitacofins;
            return this.Build();
        }
        /// <summary>
        /// The caller supplies the value as text. No check limits it to one character before it is
        /// passed to FormatarAlfanumerico with width 1.
        /// </summary>
        public Rcp ComTipoCalculoCofins(string tipocalculocofins)
        {
            this.TipoCalculoCofins = tipocalculocofins;
            return this.Build();
        }
        public Rcp ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }
        public Rcp ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }
        public Rcp ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            this.AliquotaCofinsReais = aliquotacofinsreais;
            return this.Build();
        }
        public Rcp ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }
        public Rcp ComCstPis(int cstpis)
        {
            this.CstPis = cstpis;
            return this.Build();
        }
        public Rcp ComValorReceitaPis(decimal valorreceitapis)
        {
            this.ValorReceitaPis = valorreceitapis;
            return this.Build();
        }
        public Rcp ComTipoCalculoPis(string tipocalculopis)
        {
            this.TipoCalculoPis = tipocalculopis;
            return this.Build();
        }
        public Rcp ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }
        public Rcp ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this.AliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }
        public Rcp ComAliquotaPisReais(decimal aliquotapisreais)
        {
            this.AliquotaPisReais = aliquotapisreais;
            return this.Build();
        }
        public Rcp ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }
        public Rcp ComDescricaoCofins(string descricaocofins)
        {
            this.DescricaoCofins = descricaocofins;
            return this.Build();
        }
        public Rcp ComDescricaoPis(string descricaopis)
        {
            this.DescricaoPis = descricaopis;
            return this.Build();
        }
        /// <summary>
        /// Stores the raw code only. The conversion happens later in NaturezaCofins, using whatever
        /// CstCofins holds at that time.
        /// </summary>
        public Rcp ComNaturezaCofins(int naturezacofins)
        {
            this._naturezaCofins = naturezacofins;
            return this.Build();
        }
        public Rcp ComNaturezaPis(int naturezapis)
        {
            this._naturezaPis = naturezapis;
            return this.Build();
        }
    }
}
