/*
 * Copies a foreign person's identifier into an existing PessoaDto. A null Estrangeiro leaves the
 * DTO unchanged rather than clearing it. Otherwise the DTO's Estrangeiro is replaced with a new
 * EstrangeiroDto whose IdEstrangeiro defaults to an empty string.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EstrangeiroProjection
    {
        public static void ProjectedAsEstrangeiro(this Estrangeiro estrangeiro, PessoaDto pessoaDto)
        {
            if (estrangeiro.IsNull())
            {
                return;
            }

            pessoaDto.Estrangeiro = new EstrangeiroDto
            {
                IdEstrangeiro = estrangeiro.IdEstrangeiro.ToStringEmptyWhenNull()
            };
        }
    }
}
