/*
 * Holds the records-per-page setting for persons as an integer, starting at 50 and labelled from
 * resource text with a trailing colon.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class RegistrosPorPaginaPessoa : Tipos.Inteiro
    {
        public RegistrosPorPaginaPessoa() : base(50, Messages.Label_RegistrosPorPaginaPessoa + ":") { }

        public override int Valor
        {
            get { return base.Valor; }
            set
            {
                base.Valor = value;
                // The check against 1 and 100 runs after base.Valor is set, and its message names
                // this type and the rejected value.
                AssertionConcern.AssertArgumentRange(value, 1, 100, string.Format(Messages.exception_Invalido, GetType().Name, value));
            }
        }
    }
}
