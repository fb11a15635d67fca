/*
 * Vasilhame is a Produto subtype that adds no fields of its own. Its full constructor forwards
 * every argument, in the same order, to Produto's constructor, and its only behaviour is the
 * ProdutoServicoProxy override. That override builds a proxy on every read through
 * FluentFactory<ProdutoServicoProxyFactory>. It tags the proxy with TipoProdutoServico.Vasilhame
 * and copies the id, internal and bar codes, description, measurement units and observation from
 * the inherited properties. Because the values are read at call time, each proxy reflects the
 * product's state at the moment the property is read.
 */
using MelriRa.Application.Main.Dto.Pesquisa.Pesquisa.Request.VasilhameRequests;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class Vasilhame: Produto
    {
        #region Ctors
        /// <summary>
        /// The trailing optional parameters default to no custom fields (null), an active product,
        /// a zero TimeSpan version and a default-constructed ObjectId. This constructor does
        /// nothing beyond forwarding them to the base.
        /// </summary>
        public Vasilhame(string codigoBarras, string codigoBarrasTributavel, byte[] imagem, decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade, Marca marca, string codigoFabricante, Linha linha, string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool codigoBarrasArtificial, bool inativarSaneamento, bool inativarSaneamentoAutomatizado, IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia, ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica, UnidadeFarmacotecnica unidadeFarmacotecnica, IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca, codigoFabricante, linha, codigoInterno, descricao, caracteristica, codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro, observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem, unidadeMedida, unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial, inativarSaneamento, inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia, informacaoExtraReferencia, link, precoUnitarioApresentacao, quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, camposPersonalizados, ativo, versao, id)
        {

        }

        /// <summary>
        /// Reading this property requires UnidadeMedida to be non-null, because its
        /// UnidadeMedidaProxy is read directly and a null unit throws NullReferenceException.
        /// UnidadeMedidaTributavel may be null; in that case null is passed to
        /// SetarUnidadeMedidaTributavel.
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy
        {
            get {
                // Id is converted to its string form before it is set, so the proxy carries the id
                // as text. Values not set in this chain, such as weights, brand or image, are left
                // to whatever ProdutoServicoProxyFactory uses by default.
                return FluentFactory<ProdutoServicoProxyFactory>
                    .Init()
                    .SetarTipoProdutoServico(TipoProdutoServico.Vasilhame)
                    .SetarId(Id.ToString())
                    .SetarCodigoInterno(CodigoInterno)
                    .SetarCodigoBarras(CodigoBarras)
                    .SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
                    .SetarDescricao(Descricao)
                    .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
                    .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                    .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
                    .SetarObservacao(Observacao)
                    .Criar();
            }
        }

        /// <summary>
        /// Implicitly calls Produto's parameterless constructor and sets nothing itself, so every
        /// inherited value is whatever that constructor leaves. The rule that ProdutoServicoProxy
        /// needs a non-null UnidadeMedida still applies to such an instance.
        /// </summary>
        public Vasilhame()
        {

        }
        #endregion

        #region Metodos Sobrescritos
        #endregion
    }
}
