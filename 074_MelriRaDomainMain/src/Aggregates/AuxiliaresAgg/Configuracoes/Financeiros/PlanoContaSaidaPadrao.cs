/*
 * Selecao setting that holds a chosen reference and description, with a fixed label for the
 * default account plan of installments generated by outgoings.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class PlanoContaSaidaPadrao : Selecao
    {
        public PlanoContaSaidaPadrao(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Plano de contas padrão para as parcelas geradas pela saída")
        { }

        public PlanoContaSaidaPadrao() { }
    }
}
