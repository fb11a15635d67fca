/*
 * Selecao setting that holds a chosen reference and its description, with a fixed label for the
 * default account plan of transfer destination entries.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class PlanoContaDestinoTransferencia : Selecao
    {
        public PlanoContaDestinoTransferencia(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Plano de contas padrão para lançamento de destino da transferência entre contas")
        { }

        public PlanoContaDestinoTransferencia() { }
    }
}
