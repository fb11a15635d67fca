/*
 * Holds the IBS/CBS tax data of an electronic transport document: an abstract base stores the
 * situation code, classification, base value and two flags, and a subclass fixes them for one
 * case. Setters are protected, so values come only from constructors or subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public abstract class ImpostoReformaTributariaCte
    {
        #region Propriedades

        public virtual int CodigoSituacaoTributariaIbsCbs { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual bool VendaOrgaoGovernamental { get; protected set; }
        public virtual ClassificacaoTributariaIbsCbs ClassificacaoTributaria { get; protected set; }
        public virtual bool IndicadorDeDoacao { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Skips validation, so properties keep defaults: code 0, base 0, both flags false,
        /// classification null.
        /// </summary>
        public ImpostoReformaTributariaCte()
        {

        }

        protected ImpostoReformaTributariaCte(int codigoSituacaoTributaria, ClassificacaoTributariaIbsCbs classificacaoTributaria, decimal valorBaseCalculo, bool vendaOrgaoGovernamental, bool indicadorDeDoacao)
        {
            // Only codes 0, 200 and 410 pass; any other fails before anything is assigned, with a
            // message naming the property and the concrete type.
            AssertionConcern.AssertArgumentTrue(HelperBool.In(codigoSituacaoTributaria, 0, 200, 410), string.Format(Messages.exception_Invalido, "CodigoSituacaoTributariaIbsCbs", (GetType().Name)));
            CodigoSituacaoTributariaIbsCbs = codigoSituacaoTributaria;
            ClassificacaoTributaria = classificacaoTributaria;
            ValorBaseCalculo = valorBaseCalculo;
            VendaOrgaoGovernamental = vendaOrgaoGovernamental;
            IndicadorDeDoacao = indicadorDeDoacao;
        }

        #endregion
    }

    #region

    public class ImpostoIsencaoReformaTributaria : ImpostoReformaTributariaCte
    {
        /// <summary>
        /// Fixes code 410, which passes the base check, with no classification, a zero base,
        /// government sale true and donation false.
        /// </summary>
        public ImpostoIsencaoReformaTributaria() : base(410, null, 0, true, false)
        {
        }
    }
    #endregion
}
