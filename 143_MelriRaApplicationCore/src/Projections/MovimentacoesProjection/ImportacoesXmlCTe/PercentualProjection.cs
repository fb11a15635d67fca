/*
 * Converts the ICMS block of an imported CT-e into an IPercentualDigitado. It does this by finding
 * which concrete tax group TipoICMS holds and delegating to that group's own Morfar extension with
 * the fiscal operation. One overload serves the standard CT-e model and the other the
 * other-services model. Both return null when the ICMS block itself is null and throw when no
 * listed group matches.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using ImpostosOutrosServicos = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe
{
    public static class PercentualProjection
    {
        /// <summary>
        /// The groups are tested in a fixed order (ICMS00, 20, 45, 60, 90, OutraUF, SN) and the
        /// first match returns. Only one concrete type can match a given object unless these types
        /// inherit from one another.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS icms, OperacaoFiscal operacaoFiscal)
        {
            // A missing ICMS block is treated as "no percentage" and returns null rather than
            // failing.
            if (HelperObject.IsNull(icms))
            {
                return null;
            }

            // Each branch rechecks TipoICMS for null, so a null TipoICMS skips every branch and
            // ends at the exception below instead of causing a null dereference.
            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMS00>(icms.TipoICMS))
            {
                return HelperObject.To<ICMS00>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMS20>(icms.TipoICMS))
            {
                return HelperObject.To<ICMS20>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMS45>(icms.TipoICMS))
            {
                return HelperObject.To<ICMS45>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMS60>(icms.TipoICMS))
            {
                return HelperObject.To<ICMS60>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMS90>(icms.TipoICMS))
            {
                return HelperObject.To<ICMS90>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMSOutraUF>(icms.TipoICMS))
            {
                return HelperObject.To<ICMSOutraUF>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ICMSSN>(icms.TipoICMS))
            {
                return HelperObject.To<ICMSSN>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            // This exception is reached when TipoICMS is null or holds a type not listed above; it
            // is a plain System.Exception, so callers cannot catch it by a specific type.
            throw new System.Exception("Nenhum grupo de ICMS encontrado nos itens do XML");
        }

        /// <summary>
        /// The other-services model is handled the same way but checks only ICMS00, 20, 45, 90,
        /// OutraUF and SN, in that order. Any other group type falls through to the exception.
        /// </summary>
        public static IPercentualDigitado Morfar(this ImpostosOutrosServicos.ICMS icms, OperacaoFiscal operacaoFiscal)
        {
            if (HelperObject.IsNull(icms))
            {
                return null;
            }

            // As above, the repeated null check on TipoICMS routes a null group to the final
            // throw.
            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMS00>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMS00>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMS20>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMS20>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMS45>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMS45>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMS90>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMS90>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMSOutraUF>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMSOutraUF>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            if (HelperObject.IsNotNull(icms.TipoICMS) && HelperObject.Is<ImpostosOutrosServicos.TiposICMS.ICMSSN>(icms.TipoICMS))
            {
                return HelperObject.To<ImpostosOutrosServicos.TiposICMS.ICMSSN>(icms.TipoICMS).Morfar(operacaoFiscal);
            }

            // The error is the same as for the standard model, so the message does not tell which
            // CT-e model failed.
            throw new System.Exception("Nenhum grupo de ICMS encontrado nos itens do XML");
        }
    }
}
