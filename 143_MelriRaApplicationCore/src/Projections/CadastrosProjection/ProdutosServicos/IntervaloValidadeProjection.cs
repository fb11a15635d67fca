/*
 * Translates a validity interval between domain and DTO form and encodes its concrete type as a
 * boolean: Mes is true when the domain object is of type Mes. Morfar feeds that flag and
 * TempoValidade back to the factory, so the type is chosen again from the flag.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class IntervaloValidadeProjection
    {
        public static IntervaloValidadeDto ProjectAsDto(this IntervaloValidade intervaloValidade)
        {
            if (!intervaloValidade.IsNull())
            {
                return new IntervaloValidadeDto()
                {
                    Mes = intervaloValidade.Is<Mes>(),
                    TempoValidade = intervaloValidade.TempoValidade
                };
            }
            // A null interval becomes IntervaloValidadeDtoNull, which Morfar maps back to null.
            return new IntervaloValidadeDtoNull();
        }

        public static IntervaloValidade Morfar(this IntervaloValidadeDto intervaloValidadeDto)
        {
            if (intervaloValidadeDto.Is<IntervaloValidadeDtoNull>().IsFalse())
            {
                return FluentFactory<IntervaloValidadeFactory>.Init()
                    .SetarTempoValidade(intervaloValidadeDto.TempoValidade)
                    .SetarMes(intervaloValidadeDto.Mes)
                    .Criar();
            }
            return null;
        }
    }
}
