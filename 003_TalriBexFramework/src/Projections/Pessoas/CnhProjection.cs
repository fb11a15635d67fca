/*
 * Converts the framework's driver-licence document into the domain CNH value, copying each field
 * one to one, and returns null for the null-object case.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MongoDB.Bson;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class CnhProjection
    {
        public static CNH Morfar(this Cnh cnh)
        {
            return !cnh.Is<CnhNull>()
                ? FluentFactory<CNHFactory>.Init()
                                           .SetarNumero(cnh.Numero)
                                           .SetarUf(UFValueObjectService.ObterPorSigla(cnh.Uf))
                                           .SetarDataExpedicao(cnh.DataExpedicao)
                                           .SetarOrgaoEmissor(cnh.OrgaoEmissor)
                                           .SetarDataValidade(cnh.DataValidade)
                                           .SetarCategoria(cnh.Categoria)
                                           .SetarSerie(cnh.Serie)
                                           .Criar()
                : null;
        }
    }
}
