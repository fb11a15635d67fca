/*
 * Converts prices between the domain Preco model and PrecoDto. Projection copies the sale and cost
 * bases, the table-price items and the current sale price, and answers null inputs with the
 * matching Null DTO subtypes. Morfar and MorfarAtualizacaoPreco rebuild a Preco through
 * PrecoFactory, stamping it with the given user name and the DTO id. The two differ in how each
 * price base and its price change are built.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class PrecoProjection
    {
        #region  ProjectedAsDto / Montar o Dto

        /// <summary>
        /// The promotional flag becomes the text "Sim" or "Não". The assembled DTO is then passed,
        /// together with the source preco, to a further ProjectedAsDto overload, and that call's
        /// result is returned.
        /// </summary>
        public static PrecoDto ProjectedAsDto(this Preco preco)
        {

            if (preco.IsNull())
                return new PrecoDtoNull();

            return new PrecoDto
            {
                Venda = preco.Venda.ProjectedAsDto(),
                Custo = preco.Custo.ProjectedAsDto(),
                ItensTabelaPreco = preco.ItensTabelaPreco.ProjectedAsCollectionDto(),
                PrecoVendaVigente = preco.PrecoVendaVigente,
                IsPrecoVendaPromocional = preco.IsPrecoVendaPromocional() ? "Sim" : "Não"
            }
            .ProjectedAsDto(preco);
        }

        /// <summary>
        /// Null or empty input gives an empty sequence; otherwise the Select over the list is lazy.
        /// </summary>
        public static IEnumerable<PrecoDto> ProjectedAsCollectionDto(this IEnumerable<Preco> precos)
        {
            var listPrecos = precos.ToListEmptyWhenNull();

            return listPrecos.Any() 
                    ? listPrecos.Select(ProjectedAsDto)
                    : Enumerable.Empty<PrecoDto>();
        }

        /// <summary>
        /// A null base returns PrecoBaseDtoNull. Otherwise its value and its projected price change
        /// are copied.
        /// </summary>
        public static PrecoBaseDto ProjectedAsDto(this IPrecoBase precoBase)
        {
            if (precoBase.IsNull())
                return new PrecoBaseDtoNull();

            return new PrecoBaseDto {
                Valor = precoBase.Valor,
                AlteracaoPreco = precoBase.AlteracaoPreco.ProjectedAsDto()
            };
        }
        #endregion

        #region Morfar / Montar a entidade

        #region Alteração do preco, ou seja atualizar

        /// <summary>
        /// A PrecoDtoNull yields null. Sale and cost are each rebuilt by the generic Morfar, with
        /// Venda or Custo as the target type.
        /// </summary>
        public static Preco Morfar(this PrecoDto precoDto, string nomeUsuario)
        {
            if (precoDto.Is<PrecoDtoNull>())
                return null;

            return
                PrecoFactory.Init()
                            .SetarPrecoVenda(Morfar<Venda>(precoDto.Venda))
                            .SetarPrecoCusto(Morfar<Custo>(precoDto.Custo))
                            .SetarNomeUsuario(nomeUsuario)
                            .SetarId(precoDto.Id)
                            .Criar();
        }

        /// <summary>
        /// Builds each base directly with PrecoBaseFactory from its value and the update-path morph
        /// of its AlteracaoPreco. Criar&lt;Venda&gt; or Criar&lt;Custo&gt; picks the resulting
        /// type.
        /// </summary>
        public static Preco MorfarAtualizacaoPreco(this PrecoDto precoDto, string nomeUsuario)
        {
            if (precoDto.Is<PrecoDtoNull>())
                return null;

            return
                PrecoFactory.Init()
                                .SetarPrecoVenda(PrecoBaseFactory.Init()
                                                                 .SetarValor(precoDto.Venda.Valor)
                                                                 .SetarAlteracaoPreco(precoDto.Venda.AlteracaoPreco.MorfarAtualizacaoPreco())
                                                                 .Criar<Venda>())
                                .SetarPrecoCusto(PrecoBaseFactory.Init()
                                                                 .SetarValor(precoDto.Custo.Valor)
                                                                 .SetarAlteracaoPreco(precoDto.Custo.AlteracaoPreco.MorfarAtualizacaoPreco())
                                                                 .Criar<Custo>())
                                .SetarNomeUsuario(nomeUsuario)
                                .SetarId(precoDto.Id)
                                .Criar();
        }

        /// <summary>
        /// Only a sequence whose runtime type is IEnumerable&lt;PrecoDtoNull&gt; is treated as
        /// empty. In any other sequence a PrecoDtoNull element maps to a null Preco, and this
        /// happens lazily on enumeration.
        /// </summary>
        public static IEnumerable<Preco> MorfarAtualizacaoPrecoCollection(this IEnumerable<PrecoDto> precosDto, string nomeUsuario)
        {
            if (precosDto.Is<IEnumerable<PrecoDtoNull>>())
                return Enumerable.Empty<Preco>();

            return precosDto.Select(x => x.MorfarAtualizacaoPreco(nomeUsuario));
        }
        #endregion

        #endregion
    }
}
