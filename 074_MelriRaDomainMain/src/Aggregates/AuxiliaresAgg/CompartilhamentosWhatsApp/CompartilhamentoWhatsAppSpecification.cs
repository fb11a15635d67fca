/*
 * Static factory for query specifications over WhatsApp shares. PorNaoCompartilhado matches shares
 * whose Status is Nao, and PorEmitente matches one issuer document exactly. PendentePorEmitente
 * joins the two with AndSpecification, so only shares that match both conditions are selected.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp
{
    public static class CompartilhamentoWhatsAppSpecification
    {
        public static ISpecification<CompartilhamentoWhatsApp> PorNaoCompartilhado()
        {
            return new DirectSpecification<CompartilhamentoWhatsApp>(x => x.Status == EDocumentoStatusWhatsApp.Nao);
        }

        public static ISpecification<CompartilhamentoWhatsApp> PorEmitente(string cpfCnpjEmitente)
        {
            // A plain string equality, so the stored document and the argument must match
            // character for character, including any formatting.
            return new DirectSpecification<CompartilhamentoWhatsApp>(x => x.CpfCnpjEmitente == cpfCnpjEmitente);
        }

        public static ISpecification<CompartilhamentoWhatsApp> PendentePorEmitente(string cpfCnpjEmitente)
        {
            return new AndSpecification<CompartilhamentoWhatsApp>(PorNaoCompartilhado(), PorEmitente(cpfCnpjEmitente));
        }
    }
}
