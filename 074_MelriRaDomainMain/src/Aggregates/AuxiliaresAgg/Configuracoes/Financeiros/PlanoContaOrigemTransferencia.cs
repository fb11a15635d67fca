/*
 * Selecao setting that holds a chosen reference and its description, with a fixed label for the
 * default account plan of transfer origin entries.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class PlanoContaOrigemTransferencia : Selecao
    {
        public PlanoContaOrigemTransferencia(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Plano de contas padrão para lançamento de origem da transferência entre contas")
        { }

        public PlanoContaOrigemTransferencia() { }
    }
}
