/*
 * Selecao setting that holds a chosen reference and description, with a fixed label for the
 * default account plan of installments generated by entries.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class PlanoContaEntradaPadrao : Selecao
    {
        public PlanoContaEntradaPadrao(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Plano de contas padrão para as parcelas geradas pela entrada")
        { }

        public PlanoContaEntradaPadrao() { }
    }
}
