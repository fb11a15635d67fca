/*
 * Holds a credit value plus the ST-retained ICMS value, percentage and calculation base, all
 * settable only from this class or subclasses; its constructor calls ImpostoCte's parameterless
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoSubstituicaoTributaria : ImpostoCte, ISubtituicaoTributaria, IValorCredito
    {
        public virtual decimal ValorCredito { get; protected set; }

        public virtual decimal ValorIcmsSTRetido { get; protected set; }

        public virtual decimal PercentualIcmsSTRetido { get; protected set; }

        public virtual decimal ValorBaseCalculoIcmsSTRetido { get; protected set; }

        public ImpostoSubstituicaoTributaria()
        {
        }
    }
}
