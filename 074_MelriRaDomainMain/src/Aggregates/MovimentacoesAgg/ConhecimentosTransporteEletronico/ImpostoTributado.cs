/*
 * Extends ImpostoCte with the ICMS calculation base, amount and rate as decimals. Their setters
 * are protected, so only this class and its subclasses can assign them.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoTributado : ImpostoCte, IImpostoTributado
    {
        public virtual decimal ValorBaseCalculoIcms { get; protected set; }
        public virtual decimal ValorIcms { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }

        public ImpostoTributado() : base()
        {

        }
    }
}
