/*
 * Adds a reduction percentage for the ICMS calculation base to ImpostoTributado, behind a
 * protected setter like the inherited ICMS values.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoTributadoComReducaoBaseCalculo : ImpostoTributado, IImpostoReducaoBaseCalculo
    {
        public virtual decimal PercentualReducaoBaseCalculoIcms { get; protected set; }

        public ImpostoTributadoComReducaoBaseCalculo() : base()
        {

        }
    }
}
