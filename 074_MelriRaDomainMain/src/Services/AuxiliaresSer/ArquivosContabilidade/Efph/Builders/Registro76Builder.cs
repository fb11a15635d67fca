/*
 * Builds a Registro76 inventory record from one InventarioItem and the accounting-file parameters.
 * Criar returns an empty builder. ComItem and ComParametros each store their value and return a
 * fresh copy that carries both properties, so chained calls accumulate state. CriaRegistro76 must
 * come last, after both values are set, because it reads Item and Parametros directly. It looks up
 * the product's state taxation, derives the ICMS base and fills the record.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro76Builder
    {
        #region PROPRIEDADES

        /// <summary>
        /// Inventory line supplying quantity, unit price, total and description, plus the product
        /// whose taxation reference and accounting code are used.
        /// </summary>
        public virtual InventarioItem Item { get; protected set; }

        /// <summary>
        /// Its Efph part supplies the inventory date and the inventory reason written to the
        /// record.
        /// </summary>
        public virtual Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion

        #region CONSTRUTORES

        private Registro76Builder() { }

        /// <summary>
        /// Called only by Build, which uses it to copy the current state into a new instance.
        /// </summary>
        private Registro76Builder(InventarioItem item, Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
        {
            Item = item;
            Parametros = parametros;
        }

        #endregion

        #region METODOS PROTEGIDOS

        /// <summary>
        /// Returns a new builder holding the same Item and Parametros, and leaves this instance
        /// unchanged.
        /// </summary>
        protected virtual Registro76Builder Build()
        {
            return new Registro76Builder(Item, Parametros);
        }

        #endregion

        #region METODOS PUBLICOS

        public static Registro76Builder Criar()
        {
            return new Registro76Builder();
        }

        public virtual Registro76Builder ComItem(InventarioItem item)
        {
            Item = item;
            return this.Build();
        }

        public virtual Registro76Builder ComParametros(Aggregates.AuxiliaresAgg.ArquivosContabilidade.ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this.Build();
        }

        public virtual Registro76 CriaRegistro76()
        {
            #region BASE CALCULO ICMS1

            // The taxation is resolved through the shared ArquivoEfphBuilder instance, using the
            // reference stored on the item's company product.
            TributacaoEstadual tributacaoEstadual = ArquivoEfphBuilder.GetInstance().ActionObterTributacaoEstadualPorId(this.Item.ProdutoEmpresa.TributacaoEstadualReferencia);
            decimal valorTotalItem = this.Item.Total;
            // The non-contributor rule provides the base percentage; if the conversion yields
            // null, the next line uses zero instead.
            IPercentualTributado percentualRetorno = tributacaoEstadual.ObterPercentualNaoContribuinte().To<IPercentualTributado>();
            decimal percentualBaseCalculo = percentualRetorno == null ? decimal.Zero : percentualRetorno.PercentualBaseCalculo;

            // The base is computed from the item total, not from quantity times unit price.
            decimal baseCalculoIcms1 = CalculoService.CalcularBaseCalculoImposto(valorTotalItem, percentualBaseCalculo);

            #endregion

            // The CST is the non-contributor situation code padded to three digits, so a code of
            // 60 is written as "060".
            return Registro76.Criar()
                .ComDataInventario(this.Parametros.Efph.DataInventario)
                .ComQuantidade(this.Item.Quantidade)
                .ComValorUnitario(this.Item.Preco)
                .ComDescricaoComplementar(this.Item.Descricao)
                .ComContaContabil(this.Item.ProdutoEmpresa.ProdutoServico.CodigoContabil)
                .ComTipoInventario(this.Parametros.Efph.MotivoInventario)
                .ComCstIcms1(tributacaoEstadual.ObterPercentualNaoContribuinte().SituacaoTributaria.Codigo.ToString("000"))
                .ComBaseIcms1(baseCalculoIcms1);
        }
        #endregion
    }
}
