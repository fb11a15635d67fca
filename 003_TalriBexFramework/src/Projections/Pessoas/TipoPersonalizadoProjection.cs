/*
 * Builds domain TipoPersonalizado objects along two paths: a new one from a
 * TipoPersonalizadoConversao, or a copy of an existing model object that keeps its Id.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class TipoPersonalizadoProjection
    {
        public static TipoPersonalizado RetornaObjetoTipoPersonalizado(this TipoPersonalizadoConversao tipoPersonalizadoConversao)
        {
            // No Id is set on this path, and the module and mask enums are stored as the codes
            // returned by ObterCodigoEnum.
            return
                FluentFactory<TipoPersonalizadoFactory>
                    .Init()
                    .SetarDescricao(tipoPersonalizadoConversao.Descricao)
                    .SetarCodigoModulo(tipoPersonalizadoConversao.TipoModulo.ObterCodigoEnum())
                    .SetarCodigoTipoValor(tipoPersonalizadoConversao.TipoMascara.ObterCodigoEnum())
                    .Criar();
        }

        public static TipoPersonalizado Morfar(this TipoPesonalizado tipoPesonalizado)
        {
            // A TipoPersonalizadoNull maps to null. Otherwise the Id and the module and value-type
            // codes, which are already codes, are copied as they are with no enum conversion.
            return tipoPesonalizado.Is<TipoPersonalizadoNull>()
                ? null
                : FluentFactory<TipoPersonalizadoFactory>
                    .Init()
                    .SetarId(tipoPesonalizado.Id)
                    .SetarDescricao(tipoPesonalizado.Descricao)
                    .SetarCodigoModulo(tipoPesonalizado.CodigoModulo)
                    .SetarCodigoTipoValor(tipoPesonalizado.CodigoTipoValor)
                    .Criar();
        }
    }
}
