/*
 * Specification type for RelacaoEspecieConta that takes all its filtering from
 * EntityEmpresaSpecification and adds no criteria of its own.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta
{
    public class RelacaoEspecieContaSpecification : EntityEmpresaSpecification<RelacaoEspecieConta>
    {
        public RelacaoEspecieContaSpecification()
        {
        }
    }
}
