/*
 * Models a petroleum-derived fuel product, adding an ANP product type, a biodiesel blend
 * percentage, a fuel state-origin and a fuel-card code to what the base Produto constructor
 * receives. The full constructor passes all shared arguments to the base and then assigns the four
 * fuel fields, while the parameterless constructor only calls Validar. ProdutoServicoProxy
 * flattens the entity into an IProdutoServicoProxy through a fluent factory, tagged as
 * DerivadoPetroleoCombustivel. Within this class, only the ANP type has a public update method
 * after construction.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
  public class DerivadoPetroleo : Produto
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DerivadoPetroleo(TipoProdutoANP tipoProdutoAnp, decimal percentualMisturaBiodiesel, OrigemUfCombustivel origemUfCombustivel, string codigoBarras, string codigoBarrasTributavel, byte[] imagem, decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade, Marca marca, string codigoFabricante, Linha linha, string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool codigoBarrasArtificial, bool inativarSaneamento, bool inativarSaneamentoAutomatizado, IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia, ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica, UnidadeFarmacotecnica unidadeFarmacotecnica, string codigoCartaoCombustivel, IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca, codigoFabricante, linha, codigoInterno, descricao, caracteristica, codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro, observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem, unidadeMedida, unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial, inativarSaneamento, inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia, informacaoExtraReferencia, link, precoUnitarioApresentacao, quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, camposPersonalizados, ativo, versao, id)
    {
      // Not null-checked here, but ProdutoServicoProxy reads TipoProdutoAnp.Codigo directly, so a
      // null value makes reading the proxy throw.
      TipoProdutoAnp = tipoProdutoAnp;
      // Stored as given, with no range check in this class.
      PercentualMisturaBiodiesel = percentualMisturaBiodiesel;
      // May be null; the proxy maps a null origin to a null origin proxy rather than dereferencing
      // it.
      OrigemUfCombustivel = origemUfCombustivel;
      CodigoCartaoCombustivel = codigoCartaoCombustivel;
    }

    /// <summary>
    /// The protected setter limits writes to constructors, AtualizarTipoProdutoAnp and subclasses.
    /// </summary>
    public virtual TipoProdutoANP TipoProdutoAnp
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected set;
    }

    public virtual decimal PercentualMisturaBiodiesel
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected set;
    }

    public virtual OrigemUfCombustivel OrigemUfCombustivel
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected set;
    }

    /// <summary>
    /// Passed unchanged into the proxy; this class applies no format or length rule to it.
    /// </summary>
    public virtual string CodigoCartaoCombustivel
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected set;
    }

    /// <summary>
    /// Builds a new proxy on every read, so later changes to the entity are not reflected in a
    /// proxy already obtained.
    /// </summary>
    public override IProdutoServicoProxy ProdutoServicoProxy
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // Only a subset of the entity's data is copied, and Id is turned into its string form.
        // OrigemUfCombustivel and UnidadeMedidaTributavel are null-guarded, but TipoProdutoAnp and
        // UnidadeMedida are dereferenced directly, so both must be non-null or reading this
        // property throws.
        return
          FluentFactory<ProdutoServicoProxyFactory>.Init().SetarTipoProdutoServico(TipoProdutoServico.DerivadoPetroleoCombustivel)
            .SetarId(Id.ToString())
            .SetarCodigoInterno(CodigoInterno)
            .SetarCodigoBarras(CodigoBarras)
            .SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
            .SetarDescricao(Descricao)
            .SetarCodigoAnp(TipoProdutoAnp.Codigo)
            .SetarPercentualMisturaBiodiesel(PercentualMisturaBiodiesel)
            .SetarOrigemUfCombustivel(OrigemUfCombustivel == null ? null : OrigemUfCombustivel.OrigemUfCombustivelProxy)
            .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
            .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel == null ? null : UnidadeMedidaTributavel.UnidadeMedidaProxy)
            .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
            .SetarObservacao(Observacao)
            .SetarCodigoCartaoCombustivel(CodigoCartaoCombustivel)
            .Criar();
      }
    }

    /// <summary>
    /// Replaces the ANP type without validation, and it accepts null. After a null, reading
    /// ProdutoServicoProxy throws because it dereferences TipoProdutoAnp.Codigo.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual void AtualizarTipoProdutoAnp(TipoProdutoANP tipoProdutoAnp)
    {
      TipoProdutoAnp = tipoProdutoAnp;
    }

    /// <summary>
    /// The base parameterless constructor runs implicitly first. Validar then runs with this
    /// class's fuel fields still at their defaults: null for the references and string, zero for
    /// the percentage, because nothing here assigns them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DerivadoPetroleo()
    {
      Validar();
    }
  }
}
