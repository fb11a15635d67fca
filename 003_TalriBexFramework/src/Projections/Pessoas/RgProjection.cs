/*
 * Converts a framework Rg document into a domain RG, or null when the Is<RgNull>() check succeeds.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class RgProjection
    {
        public static RG Morfar(this Rg rg)
        {
            if (!rg.Is<RgNull>())
            {
                // Number, issue date and issuer are copied unchanged. The Uf abbreviation is
                // resolved to a UF value object through UFValueObjectService.
                return FluentFactory<RGFactory>.Init()
                 .SetarNumero(rg.Numero)
                 .SetarUF(UFValueObjectService.ObterPorSigla(rg.Uf))
                 .SetarDataExpedicao(rg.DataExpedicao)
                 .SetarOrgaoEmissor(rg.OrgaoEmissor)
                 .Criar();
            }

            return null;
        }
    }
}
