/*
 * Represents a produced product as a Produto subtype that holds no fields of its own. The long
 * constructor passes every argument unchanged to Produto, and the parameterless one runs only
 * Produto's parameterless constructor. The one override is the ProdutoServicoProxy getter, which
 * builds a proxy through the fluent factory from identity, codes, description, units and
 * observation already held by the base class.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// Differs from its base only in the product type it writes into the proxy.
    /// </summary>
    public class ProdutoProduzido : Produto
    {
        #region .: Construtores :.
        /// <summary>
        /// Forwards all arguments to Produto in the same order, so any rule on these values is
        /// enforced there. When omitted, camposPersonalizados is null, ativo is true, versao is a
        /// zero TimeSpan and id is a default ObjectId.
        /// </summary>
        public ProdutoProduzido(string codigoBarras, string codigoBarrasTributavel, byte[] imagem, decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade, Marca marca, string codigoFabricante, Linha linha, string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool codigoBarrasArtificial, bool inativarSaneamento, bool inativarSaneamentoAutomatizado, IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia, ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica, UnidadeFarmacotecnica unidadeFarmacotecnica, IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true,
        TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca, codigoFabricante, linha, codigoInterno, descricao, caracteristica, codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro, observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem, unidadeMedida, unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial, inativarSaneamento, inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia, informacaoExtraReferencia, link, precoUnitarioApresentacao, quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, camposPersonalizados, ativo,
            versao, id)
        {
        }

        /// <summary>
        /// Carrega o Objeto Proxy com base no CodigoInterno e no CodigoBarra
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy
        {
            // Rebuilt on every read, since this class stores nothing, so the proxy reflects the
            // entity's current values at the moment it is read.
            get
            {
                // Fixes the type to TipoProdutoServico.ProdutoProduzido and sends the Id as its
                // ObjectId string. UnidadeMedida is read without a null check, so a null
                // UnidadeMedida throws here. UnidadeMedidaTributavel uses ?., so a missing taxable
                // unit sends null instead of failing.
                return
                    FluentFactory<ProdutoServicoProxyFactory>.Init()
                        .SetarTipoProdutoServico(TipoProdutoServico.ProdutoProduzido)
                        .SetarId(Id.ToString())
                        .SetarCodigoInterno(this.CodigoInterno)
                        .SetarCodigoBarras(this.CodigoBarras)
                        .SetarCodigoBarrasTributavel(this.CodigoBarrasTributavel)
                        .SetarDescricao(this.Descricao)
                        .SetarUnidadeMedida(this.UnidadeMedida.UnidadeMedidaProxy)
                        .SetarUnidadeMedidaTributavel(this.UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                        .SetarFatorUnidadeMedidaTributavel(this.FatorUnidadeMedidaTributavel)
                        .SetarObservacao(this.Observacao)
                        .Criar();
            }
        }
        #endregion
        #region .: Construtores :.
        /// <summary>
        /// Sets nothing itself, leaving all state to whatever Produto's parameterless constructor
        /// does.
        /// </summary>
        public ProdutoProduzido()
        {
        }
        #endregion
    }
}
