/*
 * Selecao setting that holds a chosen reference and its description, with a fixed label for the
 * default cost center of transfer destination entries.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class CentroCustoDestinoTransferencia : Selecao
    {
        public CentroCustoDestinoTransferencia(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Centro de custo padrão para lançamento de destino da transferência entre contas")
        { }

        public CentroCustoDestinoTransferencia() { }
    }
}
