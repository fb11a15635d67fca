/*
 * Converts sector history snapshots to SetorDto and back. Projection copies the referenced sector
 * id and the description, and a missing snapshot becomes SetorDtoNull. The reverse returns null
 * for both a null DTO and the SetorDtoNull placeholder. Any other DTO is rebuilt into a Setor
 * through SetorProjection.Morfar and then snapshotted.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ProdutosServicosHistorico
{
    public static class SetorHistoricoProjection
    {
        #region objeto de Dominio
        public static SetorDto ProjectedAsSetorDto(this SetorHistorico SetorHistorico)
        {
            if (HelperObject.IsNull(SetorHistorico))
            {
                return new SetorDtoNull();
            }

            SetorDto objeto = new SetorDto();
            // Id is the referenced sector's id, not the snapshot's own.
            objeto.Id = SetorHistorico.SetorReferencia.ToString();
            objeto.Descricao = SetorHistorico.Descricao;

            return objeto;
        }
        #endregion

        #region objeto de transferencia (dto)
        public static SetorHistorico MorfarSetorHistorico(this SetorDto setor)
        {
            if (HelperObject.IsNull(setor))
            {
                return null;
            }

            if (HelperObject.Is<SetorDtoNull>(setor))
            {
                return null;
            }

            // Going through the Setor entity takes the snapshot the same way as when
            // ProdutoServicoHistoricoProjection is handed a Setor directly.
            return SetorProjection.Morfar(setor).MorfarSetorHistorico();
        }
        #endregion
    }
}
