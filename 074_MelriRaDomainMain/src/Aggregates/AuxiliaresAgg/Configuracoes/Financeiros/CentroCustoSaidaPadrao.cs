/*
 * Selecao setting that holds a chosen reference and description, with a fixed label for the
 * default cost center of installments generated by outgoings.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class CentroCustoSaidaPadrao : Selecao
    {
        public CentroCustoSaidaPadrao(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Centro de custo padrão para as parcelas geradas pela saída")
        { }

        public CentroCustoSaidaPadrao() { }
    }
}
