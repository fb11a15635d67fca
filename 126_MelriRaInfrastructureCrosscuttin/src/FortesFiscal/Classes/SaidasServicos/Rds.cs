namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

    /// <summary>
    /// Itens das notas emitidas
    /// </summary>
    public class Rds : IRegistro
    {
        /// <summary>
        /// Private, unlike the other fields: only the raw code is kept here, and the text written
        /// to the file is derived from it later by NaturezaCofins and NaturezaPis.
        /// </summary>
        private int _naturezaPis;

        private int _naturezaCofins;

        /// <summary>
        /// Full-state constructor used only by Build, so that every builder step returns a separate
        /// snapshot holding all current values, including the two private natureza codes.
        /// </summary>
        private Rds(int cfop, decimal quantidadereais, int cstcofins, decimal valorreceitacofins, string tipocalculocofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal aliquotacofinsreais, decimal valorcofins, int cstpis, decimal valorreceitapis, string tipocalculopis, decimal basecalculopis, decimal aliquotapispercentual, decimal aliquotapisreais, decimal valorpis, string descricaocofins, string descricaopis, int naturezacofins, int naturezapis)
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
            // The raw natureza codes are copied as given. They are only converted when the line is
            // produced, so a later CST change still affects the written natureza.
            this._naturezaCofins = naturezacofins;
            this._naturezaPis = naturezapis;
        }

        /// <summary>
        /// Empty start for Criar. Numeric fields start at zero and strings at null until a builder
        /// step sets them.
        /// </summary>
        private Rds()
        {
        }

        /// <summary>
        /// Identificador do tipo do registro
        /// </summary>
        public string Tipo => "RDS";

        /// <summary>
        /// CFOP
        /// </summary>
        public int Cfop { get; protected set; }

        /// <summary>
        /// Quantidade em real
        /// </summary>
        public decimal QuantidadeReais { get; protected set; }

        /// <summary>
        /// Codigo de situação tributaria - COFINS
        /// </summary>
        public int CstCofins { get; protected set; }

        /// <summary>
        /// Valor da receita da COFINS
        /// </summary>
        public decimal ValorReceitaCofins { get; protected set; }

        /// <summary>
        /// Tipo do calculo da COFINS
        /// </summary>
        public string TipoCalculoCofins { get; protected set; }

        /// <summary>
        /// Base de calculo da COFINS
        /// </summary>
        public decimal BaseCalculoCofins { get; protected set; }

        /// <summary>
        /// Aliquota da COFINS em %
        /// </summary>
        public decimal AliquotaCofinsPercentual { get; protected set; }

        /// <summary>
        /// Aliquota da COFINS em reais
        /// </summary>
        public decimal AliquotaCofinsReais { get; protected set; }

        /// <summary>
        /// Valor da COFINS
        /// </summary>
        public decimal ValorCofins { get; protected set; }

        /// <summary>
        /// Código de situação tributaria - PIS
        /// </summary>
        public int CstPis { get; protected set; }

        /// <summary>
        /// Valor da receita do PIS
        /// </summary>
        public decimal ValorReceitaPis { get; protected set; }

        /// <summary>
        /// Tipo do calculo do PIS
        /// </summary>
        public string TipoCalculoPis { get; protected set; }

        /// <summary>
        /// Base de calculo do PIS
        /// </summary>
        public decimal BaseCalculoPis { get; protected set; }

        /// <summary>
        /// Aliquota do PIS em %
        /// </summary>
        public decimal AliquotaPisPercentual { get; protected set; }

        /// <summary>
        /// Aliquota do PIS em reais
        /// </summary>
        public decimal AliquotaPisReais { get; protected set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        public decimal ValorPis { get; protected set; }

        /// <summary>
        /// Descrição da COFINS
        /// </summary>
        public string DescricaoCofins { get; protected set; }

        /// <summary>
        /// Descrição do PIS
        /// </summary>
        public string DescricaoPis { get; protected set; }
        /// <summary>
        /// Natureza da receita da COFINS Fortes Fiscal
        /// </summary>
        public string NaturezaCofins => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaCofins, this.CstCofins);

        /// <summary>
        /// Natureza da receita do PIS Fortes Fiscal
        /// </summary>
        public string NaturezaPis => HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaPis, this.CstPis);
        /// <summary>
        /// Obtém a linha do arquivo
        /// </summary>
        /// <returns>Linha do arquivo</returns>
        public string ObterLinha()
        {
            // The field order and widths make up the fixed record layout for RDS. Reordering a
            // term or changing a width shifts every later column. Decimals are written with two
            // places, and the natureza values are computed here from the stored code and the
            // current CST.
            return
                this.Tipo +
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
        }

        /// <summary>
        /// Build
        /// </summary>
        /// <returns>Objeto construido</returns>
        protected Rds Build()
        {
            // Copies every field, including the private natureza codes. If a new field is not
            // passed here, it is silently reset to its default on the next builder step.
            return new Rds(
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
        /// Criar
        /// </summary>
        /// <returns>O novo objeto</returns>
        public static Rds Criar()
        {
            // Entry point for the builder chain. Each With-style method returns a fresh copy from
            // Build, so callers should keep using the returned object.
            return new Rds();
        }

        /// <summary>
        /// CFOP
        /// </summary>
        /// <param name="cfop">Atribuição de CFOP</param>
        /// <returns>O builder</returns>
        public Rds ComCfop(int cfop)
        {
            // The assignment mutates this instance before the copy is made. Both the receiver and
            // the returned object end up with the new value, and later steps on the returned copy
            // no longer reach the receiver.
            this.Cfop = cfop;
            return this.Build();
        }

        /// <summary>
        /// Quantidade em real
        /// </summary>
        /// <param name="quantidadereais">Atribuição de QuantidadeReais</param>
        /// <returns>O builder</returns>
        public Rds ComQuantidadeReais(decimal quantidadereais)
        {
            this.QuantidadeReais = quantidadereais;
            return this.Build();
        }

        /// <summary>
        /// Codigo de situação tributaria - COFINS
        /// </summary>
        /// <param name="cstcofins">Atribuição de CstCofins</param>
        /// <returns>O builder</returns>
        public Rds ComCstCofins(int cstcofins)
        {
            // The CST also feeds both natureza conversions, so setting it after the natureza code
            // still changes the written natureza.
            this.CstCofins = cstcofins;
            return this.Build();
        }

        /// <summary>
        /// Valor da receita da COFINS
        /// </summary>
        /// <param name="valorreceitacofins">Atribuição de ValorReceitaCofins</param>
        /// <returns>O builder</returns>
        public Rds ComValorReceitaCofins(decimal valorreceitacofins)
        {
            this.ValorReceitaCofins = valorreceitacofins;
            return this.Build();
        }

        /// <summary>
        /// Tipo do calculo da COFINS
        /// </summary>
        /// <param name="tipocalculocofins">Atribuição de TipoCalculoCofins</param>
        /// <returns>O builder</returns>
        public Rds ComTipoCalculoCofins(string tipocalculocofins)
        {
            this.TipoCalculoCofins = tipocalculocofins;
            return this.Build();
        }

        /// <summary>
        /// Base de calculo da COFINS
        /// </summary>
        /// <param name="basecalculocofins">Atribuição de BaseCalculoCofins</param>
        /// <returns>O builder</returns>
        public Rds ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }

        /// <summary>
        /// Aliquota da COFINS em %
        /// </summary>
        /// <param name="aliquotacofinspercentual">Atribuição de AliquotaCofinsPercentual</param>
        /// <returns>O builder</returns>
        public Rds ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this.AliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }

        /// <summary>
        /// Aliquota da COFINS em reais
        /// </summary>
        /// <param name="aliquotacofinsreais">Atribuição de AliquotaCofinsReais</param>
        /// <returns>O builder</returns>
        public Rds ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            this.AliquotaCofinsReais = aliquotacofinsreais;
            return this.Build();
        }

        /// <summary>
        /// Valor da COFINS
        /// </summary>
        /// <param name="valorcofins">Atribuição de ValorCofins</param>
        /// <returns>O builder</returns>
        public Rds ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }

        /// <summary>
        /// Código de situação tributaria - PIS
        /// </summary>
        /// <param name="cstpis">Atribuição de CstPis</param>
        /// <returns>O builder</returns>
        public Rds ComCstPis(int cstpis)
        {
            // The PIS CST is read by NaturezaPis when the line is built, together with the stored
            // PIS natureza code.
            this.CstPis = cstpis;
            return this.Build();
        }

        /// <summary>
        /// Valor da receita do PIS
        /// </summary>
        /// <param name="valorreceitapis">Atribuição de ValorReceitaPis</param>
        /// <returns>O builder</returns>
        public Rds ComValorReceitaPis(decimal valorreceitapis)
        {
            this.ValorReceitaPis = valorreceitapis;
            return this.Build();
        }

        /// <summary>
        /// Tipo do calculo do PIS
        /// </summary>
        /// <param name="tipocalculopis">Atribuição de TipoCalculoPis</param>
        /// <returns>O builder</returns>
        public Rds ComTipoCalculoPis(string tipocalculopis)
        {
            this.TipoCalculoPis = tipocalculopis;
            return this.Build();
        }

        /// <summary>
        /// Base de calculo do PIS
        /// </summary>
        /// <param name="basecalculopis">Atribuição de BaseCalculoPis</param>
        /// <returns>O builder</returns>
        public Rds ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }

        /// <summary>
        /// Aliquota do PIS em %
        /// </summary>
        /// <param name="aliquotapispercentual">Atribuição de AliquotaPisPercentual</param>
        /// <returns>O builder</returns>
        public Rds ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this.AliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }

        /// <summary>
        /// Aliquota do PIS em reais
        /// </summary>
        /// <param name="aliquotapisreais">Atribuição de AliquotaPisReais</param>
        /// <returns>O builder</returns>
        public Rds ComAliquotaPisReais(decimal aliquotapisreais)
        {
            this.AliquotaPisReais = aliquotapisreais;
            return this.Build();
        }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        /// <param name="valorpis">Atribuição de ValorPis</param>
        /// <returns>O builder</returns>
        public Rds ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }

        /// <summary>
        /// Descrição da COFINS
        /// </summary>
        /// <param name="descricaocofins">Atribuição de DescricaoCofins</param>
        /// <returns>O builder</returns>
        public Rds ComDescricaoCofins(string descricaocofins)
        {
            this.DescricaoCofins = descricaocofins;
            return this.Build();
        }

        /// <summary>
        /// Descrição do PIS
        /// </summary>
        /// <param name="descricaopis">Atribuição de DescricaoPis</param>
        /// <returns>O builder</returns>
        public Rds ComDescricaoPis(string descricaopis)
        {
            this.DescricaoPis = descricaopis;
            return this.Build();
        }

        /// <summary>
        /// A Natureza da receita da COFINS
        /// </summary>
        /// <param name="naturezacofins">Atribuição da Natureza da receita da COFINS</param>
        /// <returns>O builder</returns>
        public Rds ComNaturezaCofins(int naturezacofins)
        {
            // Stores the raw integer only. The helper turns it into text together with CstCofins
            // each time NaturezaCofins is read.
            this._naturezaCofins = naturezacofins;
            return this.Build();
        }

        /// <summary>
        /// A Natureza da receita do PIS
        /// </summary>
        /// <param name="naturezapis">Atribuição da Natureza da receita da PIS</param>
        /// <returns>O builder</returns>
        public Rds ComNaturezaPis(int naturezapis)
        {
            // Stores the raw integer only. The helper turns it into text together with CstPis each
            // time NaturezaPis is read.
            this._naturezaPis = naturezapis;
            return this.Build();
        }
    }
}
