/*
 * Sets up an integer setting with a starting value of 3, plus a validator that checks each
 * candidate value against the range 2 to 3.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class CasasDecimaisQuantidade : Inteiro
    {
        public CasasDecimaisQuantidade()
        {
            this.Valor = 3;
            this.ValidateNumber = x =>
            {
                var descriptions = this.GetType().GetProperties();
                // The error message is built from the runtime type and the name of the first
                // property that reflection returns.
                var description = descriptions[0].Name;
                AssertionConcern.AssertArgumentRange(x, 2, 3, string.Format(Messages.exception_Invalido, this.GetType(), description));
            };
        }
    }
}
