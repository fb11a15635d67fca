/*
 * Projects a framework Prescritor document to the domain Prescritor. The number is copied,
 * TipoDocumento is reduced to its enum code, and Uf is resolved by abbreviation through
 * UFValueObjectService.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class PrescritorProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores.Prescritor Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento.Prescritor prescritor, bool tipoPrescritor)
        {
            // Null is returned when the Is<PrescritorNull>() check succeeds or tipoPrescritor is
            // false. PessoaProjection passes tipoCadastro.Medico as that flag.
            if (!prescritor.Is<PrescritorNull>())
            {
                if (tipoPrescritor)
                {
                    return FluentFactory<PrescritorFactory>.Init()
                        .SetarNumero(prescritor.Numero)
                        .SetarCodigoTipoDocumento(prescritor.TipoDocumento.ObterCodigoEnum())
                        .SetarUf(UFValueObjectService.ObterPorSigla(prescritor.Uf))
                        .Criar();
                }
            }

            return null;
        }
    }
}
