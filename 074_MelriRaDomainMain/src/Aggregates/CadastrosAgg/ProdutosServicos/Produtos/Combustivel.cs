/*
 * Defines a fuel product entity, a petroleum-derivative product that passes its full set of
 * catalog attributes to the base class and adds only a check that the ANP product type is present.
 * Reading ProdutoServicoProxy builds a new proxy from the current property values through a fluent
 * factory, tagged with the fuel product-service type. Because nothing is cached, changes made
 * after construction appear on the next read.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Exceptions.ModelAbstractExceptions.ProdutosServicosExceptions;
using MelriRa.Infrastructure.Crosscutting.Model.AreasTrabalho;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// Declares no fields of its own, so every value the proxy reads comes from properties held by
    /// the base class.
    /// </summary>
    public class Combustivel : DerivadoPetroleo
    {

        #region Construtores

        /// <summary>
        /// Arguments go to the base constructor by position in the same order. Swapping two
        /// neighbouring parameters of the same type, such as codigoContabil and
        /// codigoContabilEntrada, would still compile but would store each value in the other
        /// field. When the trailing optional arguments are omitted, camposPersonalizados is null,
        /// ativo is true and versao is a zero TimeSpan.
        /// </summary>
        public Combustivel(TipoProdutoANP tipoProdutoAnp, decimal percentualMisturaBiodiesel, OrigemUfCombustivel origemUfCombustivel, string codigoBarras, string codigoBarrasTributavel, byte[] imagem,
                decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade, Marca marca, string codigoFabricante, Linha linha, string codigoInterno,
                string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro,
                string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida,
                UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool codigoBarrasArtificial,
                bool inativarSaneamento, bool inativarSaneamentoAutomatizado, IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia,
                ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica, UnidadeFarmacotecnica unidadeFarmacotecnica, string codigoCartaoCombustivel, IEnumerable<ICampoPersonalizado> camposPersonalizados = null,
                bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
                : base(tipoProdutoAnp, percentualMisturaBiodiesel, origemUfCombustivel, codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca,
                codigoFabricante, linha, codigoInterno, descricao, caracteristica, codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro,
                observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem, unidadeMedida,
                unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial,
                inativarSaneamento, inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia,
                informacaoExtraReferencia, link, precoUnitarioApresentacao, quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, codigoCartaoCombustivel, camposPersonalizados,
                ativo, versao, id)
        {
            // The base constructor runs before this body and has already received tipoProdutoAnp.
            // This assertion then rejects a null value, with a message naming the TipoProdutoAnp
            // field and the concrete runtime type.
            AssertionConcern.AssertArgumentNotNull(tipoProdutoAnp, String.Format(Resources.Messages.exception_NaoPodeSerNulo, "TipoProdutoAnp", this.GetType()));
        }

        /// <summary>
        /// Runs no validation and leaves every property at its default. TipoProdutoAnp and
        /// UnidadeMedida must be set before the proxy getter is read, because that getter
        /// dereferences both.
        /// </summary>
        public Combustivel()
        {
        }

        #endregion

        /// <summary>
        /// Overrides the base proxy and builds a new object on every get, so two reads return
        /// distinct instances with equal content.
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy
        {
            get
            {
                // Each setter copies one property into the builder, and Criar returns the finished
                // proxy. UnidadeMedida and TipoProdutoAnp are used directly, so both must be
                // non-null here. UnidadeMedidaTributavel and OrigemUfCombustivel are optional:
                // when either is null, the builder receives null instead of its proxy.
                return FluentFactory<ProdutoServicoProxyFactory>.Init().SetarTipoProdutoServico(Infrastructure.Crosscutting.Enum.TipoProdutoServico.Combustivel)
                    .SetarId(this.Id.ToString())
                    .SetarCodigoInterno(this.CodigoInterno)
                    .SetarCodigoBarras(this.CodigoBarras)
                    .SetarCodigoBarrasTributavel(this.CodigoBarrasTributavel)
                    .SetarDescricao(this.Descricao)
                    .SetarCodigoAnp(this.TipoProdutoAnp.Codigo)
                    .SetarPercentualMisturaBiodiesel(this.PercentualMisturaBiodiesel)
                    .SetarUnidadeMedida(this.UnidadeMedida.UnidadeMedidaProxy)
                    .SetarUnidadeMedidaTributavel(this.UnidadeMedidaTributavel != null ? this.UnidadeMedidaTributavel.UnidadeMedidaProxy : null)
                    .SetarFatorUnidadeMedidaTributavel(this.FatorUnidadeMedidaTributavel)
                    .SetarOrigemUfCombustivel(this.OrigemUfCombustivel != null ? this.OrigemUfCombustivel.OrigemUfCombustivelProxy : null)
                    .SetarObservacao(this.Observacao)
                    .SetarCodigoCartaoCombustivel(this.CodigoCartaoCombustivel)
                    .Criar();
            }
        }
    }
}
