/*
 * Converts between the Classificacao model and its DTO: a null source becomes a
 * ClassificacaoDtoNull, and the reverse direction looks the model up in Classificacoes by its
 * code.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class ClassificacaoProjection
    {
        public static ClassificacaoDto ProjectedAsDto(this Classificacao tipoCalculo)
        {
            return tipoCalculo.IsNull() ? new ClassificacaoDtoNull() : new ClassificacaoDto
            {
                Codigo = tipoCalculo.Codigo,
                Descricao = tipoCalculo.Descricao
            };
        }

        public static Classificacao Morfar(this ClassificacaoDto classificacaoDto)
        {
            // Only Codigo is read, so a Descricao changed in the DTO has no effect on the
            // classification that comes back.
            return Classificacoes.ObterClassificacaoPorCodigo(classificacaoDto.Codigo);
        }
    }
}
