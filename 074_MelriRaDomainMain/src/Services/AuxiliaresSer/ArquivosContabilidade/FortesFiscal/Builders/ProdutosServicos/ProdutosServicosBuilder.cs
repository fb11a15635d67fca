/*
 * Converts the company's product and service records into Fortes Fiscal file records. Build turns
 * each ProdutoServicoEmpresa into a Pro record, with its Oum and Pco sublists, and hands the list
 * to the shared ArquivoFortesFiscalBuilder. While converting, it registers each item's type and
 * units with GrupoBuilder and UnidadeMedidaBuilder, whose results are then added as Grp and Und
 * records. Callers get the shared instance through Init, set the collection with
 * ComProdutosServicosEmpresa, then call Build; GerarPco searches that same collection to resolve
 * component codes.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ProdutosServicos
{
    #region Usings

    using Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
    using Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;

    #endregion

    public class ProdutosServicosBuilder
    {
        #region Properties, Indexers

        /// <summary>
        /// Single shared instance created lazily by Init, so the collection set by one caller stays
        /// in place for later callers until it is replaced.
        /// </summary>
        public static ProdutosServicosBuilder _instancia;

        #endregion

        #region Constructors

        /// <summary>
        /// Private so that instances come only through Init.
        /// </summary>
        private ProdutosServicosBuilder()
        {

        }

        #endregion

        /// <summary>
        /// Items that Build exports; GerarPco also searches it to turn component references into
        /// exported product codes.
        /// </summary>
        public virtual IEnumerable<ProdutoServicoEmpresa> ProdutosServicosEmpresa { get; protected set; }

        public static ProdutosServicosBuilder Init()
        {
            // Creates the instance on the first call and returns that same object afterwards.
            return _instancia ?? (_instancia = new ProdutosServicosBuilder());
        }

        /// <summary>
        /// Replaces any collection set earlier and returns this instance so Build can be chained.
        /// </summary>
        public virtual ProdutosServicosBuilder ComProdutosServicosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            ProdutosServicosEmpresa = produtosServicosEmpresa;
            return this;
        }

        public virtual void Build()
        {
            // The Select lambda registers each item's type and both of its units before producing
            // its Pro, and it runs when the list is materialized for ComPro.
            ArquivoFortesFiscalBuilder.GetInstance()
                .Arquivo()
                .ComPro(ProdutosServicosEmpresa.Select(a =>
                           {
                               GrupoBuilder.GetInstance().AdicionarTipoItem(a.ProdutoServico.TipoItem);
                               UnidadeMedidaBuilder.GetInstance().AdicionarUnidadeMedida(a.ProdutoServico.UnidadeMedida);
                               UnidadeMedidaBuilder.GetInstance().AdicionarUnidadeMedida(a.ProdutoServico.UnidadeMedidaTributavel);
                               return GerarProduto(a);
                           })
                                                    .ToListEmptyWhenNull());

            // Must stay after the product step, because groups and units are only registered while
            // the product list is materialized.
            ArquivoFortesFiscalBuilder.GetInstance()
                .Arquivo()
                .ComGrp(GrupoBuilder.GetInstance().Build());

            ArquivoFortesFiscalBuilder.GetInstance()
                .Arquivo()
                .ComUnd(UnidadeMedidaBuilder.GetInstance().Build());
        }

        private Pro GerarProduto(ProdutoServicoEmpresa a)
        {
            // The product code is Id.Increment, which Oum and Pco also use to refer to the
            // product. CSTs are padded with "00", so code 1 becomes "01". IPI takes its CST from
            // the entry taxation, while PIS and COFINS use the exit taxation. The substitution and
            // monophasic flags come from interface checks on the exit taxation.
            var pro = Pro.Criar()
                           .ComCodigo(a.Id.Increment)
                           .ComDescricao(a.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis())
                           .ComCodigoUtilizadoEstabelecimento(a.ProdutoServico.CodigoInterno)
                           .ComNcm(a.NcmNbs.Codigo)
                           .ComUnidadeMedidaPadrao(a.ProdutoServico.UnidadeMedida.Sigla)
                           .ComClassificacao(string.Empty)
                           .ComGrupo(a.ProdutoServico.TipoItem.ObterCodigoGrupoFortesFiscal())
                           .ComGenero(a.ProdutoServico.ObterGeneroFortesFiscal())
                           .ComCodigoGam57(string.Empty)
                           .ComCstIpi(a.TributacaoFederal.TributacaoIpi.IpiEntrada.CstIPI.Codigo.ToString("00"))
                           .ComCstCofins(a.TributacaoFederal.TributacaoPisCofins.COFINSSaida.CstPISCOFINS.Codigo.ToString("00"))
                           .ComCstPis(a.TributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo.ToString("00"))
                           .ComCstIcmsSimplesNacional(string.Empty)
                           .ComProdutoEspecifico(a.ObterTipoProdutoEspecificoFortesFiscal())

                           .ComDesativado(!a.ProdutoServico.Ativo)
                           .ComCodigoIndicadorContribuicaoPrevidenciaria(string.Empty)
                           .ComTipoTributacaoDia("")
                           .ComCodificacaoNve("")
                           .ComIndicadorEspecial("")
                           .ComCodigoApuracao("")
                           .ComCodigoTipi("")
                           .ComPercentualIncentivo(0)
                           .ComPrazoFruicao("")
                           .ComIndicadorEspecialIncentivo("")
                           .ComPercentualCsl("")
                           .ComPercentualIrpj("")
                           .ComCodigoReceitaCofins("")
                           .ComCodigoReceitaPis("")
                           .ComCustoAquisicao(0)
                           .ComSubstituicaoIpi(false)
                           .ComSubstituicaoCofins(a.TributacaoFederal.TributacaoPisCofins.COFINSSaida.Is<IPISCOFINSSubstituicaoTributaria>())
                           .ComSubstituicaoPisPasep(a.TributacaoFederal.TributacaoPisCofins.PISSaida.Is<IPISCOFINSSubstituicaoTributaria>())
                           .ComTributacaoMonofasicaCofins(a.TributacaoFederal.TributacaoPisCofins.COFINSSaida.CstPISCOFINS.Is<IPISCOFINSMonofasico>())
                           .ComTributacaoMonofasicaPis(a.TributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.Is<IPISCOFINSMonofasico>())
                           .ComOum(new[] { GerarUnidadeMedidaConversao(a) })
                           .ComPco(GerarPco(a));

            a.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                // ICMS data comes from the percentage for non-contributor buyers.
                var percentual = produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();
                // The reduction stays 0 when the percentage does not implement
                // IPercentualReducaoBaseCalculo.
                pro.ComReducao(percentual.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? 0);
                // The field is one origin digit followed by a two-digit CST, so origin 0 with CST
                // 60 gives "060". It is empty when the situation is not a CSTICMS.
                pro.ComCstIcms(percentual.SituacaoTributaria is CSTICMS
                    ? string.Format("{0:0}{1:00}", percentual.OrigemMercadoria.Codigo, percentual.SituacaoTributaria.Codigo)
                    : string.Empty);
                // The field is one origin digit followed by a three-digit CSOSN, so origin 0 with
                // CSOSN 102 gives "0102". At most one of CST and CSOSN gets a value.
                pro.ComCsosn(percentual.SituacaoTributaria is CSOSN
                    ? string.Format("{0:0}{1:000}", percentual.OrigemMercadoria.Codigo, percentual.SituacaoTributaria.Codigo)
                    : string.Empty);
                pro.ComAliquotaIcmsInterna(percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0);
                pro.ComCodigoCest(produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria);
                // ICMS substitution is flagged both for substitution charged now and for
                // substitution charged earlier.
                pro.ComSubstituicaoIcms(percentual.Is<IPercentualSubstituicaoTributaria>() || percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>());
            });
            a.ProdutoServico.ToDo<Produto>(produto => pro.ComCodigoBarras(produto.CodigoBarras));
            a.ProdutoServico.ToDo<Combustivel>(combustivel => pro.ComCodigoAnp(combustivel.TipoProdutoAnp.Codigo));
            a.ProdutoServico.ToDo<Medicamento>(medicamento => pro.ComTipoMedicamento(medicamento.ObterTipoMedicamentoFortesFiscal()));
            return pro;
        }

        /// <summary>
        /// Builds the single unit-conversion entry. It prefers the taxable unit and falls back to
        /// the standard unit when that is null, for example "CX" with factor 12. A factor of zero
        /// or less is written as 1. The barcode is null for items that are not a Produto.
        /// </summary>
        private Oum GerarUnidadeMedidaConversao(ProdutoServicoEmpresa a)
        {
            var oum = Oum.Criar()
                .ComCodigoProduto(a.Id.Increment)
                .ComUnidadeMedida(a.ProdutoServico.UnidadeMedidaTributavel?.Sigla ?? a.ProdutoServico.UnidadeMedida.Sigla)
                .ComUnidadeEquivalentePadrao(a.ProdutoServico.FatorUnidadeMedidaTributavel > 0 ? a.ProdutoServico.FatorUnidadeMedidaTributavel : 1)
                .ComCodigoBarras(a.ProdutoServico.To<Produto>()?.CodigoBarras);
            return oum;
        }

        /// <summary>
        /// Lists component quantities for compositions and raw materials, with loss percentages for
        /// the latter. It returns an empty array when the item is neither type.
        /// </summary>
        private Pco[] GerarPco(ProdutoServicoEmpresa a)
        {
            var result = new List<Pco>();
            a.ToDo<ComposicaoEmpresa>(composicao =>
            {
                foreach (var componente in composicao.Composicao.Componentes)
                {
                    // Looks for the component in the exported collection so the code matches that
                    // item's Pro code. If it is not found, the reference's own Increment is used.
                    // Each component scans the whole collection.
                    var filho = this.ProdutosServicosEmpresa
                        .FirstOrDefault(x => x.ProdutoServicoReferencia == componente.ProdutoReferencia);

                    result.Add(
                        Pco.Criar()
                            .ComCodigoProduto(filho != null ? filho.Id.Increment : componente.ProdutoReferencia.Increment)
                            .ComQuantidade(componente.Quantidade));
                }
            });
            a.ToDo<ProdutoProduzidoEmpresa>(produzido =>
            {
                foreach (var materiaPrima in produzido.FichaTecnica.ObterMateriasPrimas())
                {
                    // Same lookup as for compositions, applied to the technical sheet's raw
                    // materials.
                    var filho = this.ProdutosServicosEmpresa
                        .FirstOrDefault(x => x.ProdutoServicoReferencia == materiaPrima.ProdutoReferencia);

                    result.Add(
                        Pco.Criar()
                            .ComCodigoProduto(filho != null ? filho.Id.Increment : materiaPrima.ProdutoReferencia.Increment)
                            .ComQuantidade(materiaPrima.Quantidade)
                            .ComPerda(materiaPrima.PercentualPerda));
                }
            });
            return result.ToArray();
        }
    }
}
