/*
 * Declares a credit-transfer percentual in the IGrupoIbsCbs800 group that holds separate IBS and
 * CBS amounts to be transferred. Its only constructor is parameterless and both setters are
 * protected, so these amounts can be assigned only from within the class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

    public class PercentualTransferenciaCreditoDigitado: PercentualReformaTributaria, IGrupoIbsCbs800, IPercentualTransferenciaCredito, IPercentualReformaTributariaDigitado
    {
        public virtual decimal ValorIbsASerTransferido { get; protected set; }

        public virtual decimal ValorCbsASerTransferido { get; protected set; }

        protected IItemDocumentoAuxiliarProduto Item;

        public PercentualTransferenciaCreditoDigitado()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
