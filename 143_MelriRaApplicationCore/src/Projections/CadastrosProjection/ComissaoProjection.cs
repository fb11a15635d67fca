/*
 * Maps a TipoComissao to a ComissaoDto holding its code and description, or to a ComissaoDtoNull
 * when the source is null. The reverse direction rebuilds the commission type through
 * ComissaoFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Comissoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class ComissaoProjection
    {
        public static ComissaoDto ProjectedAsDto(this TipoComissao comissao)
        {
            return comissao.IsNull() ? new ComissaoDtoNull() : new ComissaoDto
            {
                Codigo = comissao.Codigo,
                Descricao = comissao.Descricao
            };
        }

        public static TipoComissao Morfar(this ComissaoDto comissaoDto)
        {
            // Only the code is passed to the factory, so the DTO's Descricao is not carried back.
            return FluentFactory<ComissaoFactory>.Init().Criar(comissaoDto.Codigo);
        }
    }
}
