/*
 * Selecao setting that holds a chosen reference and its description, with a fixed label for the
 * default cost center of transfer origin entries.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class CentroCustoOrigemTransferencia : Selecao
    {
        public CentroCustoOrigemTransferencia(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Centro de custo padrão para lançamento de origem da transferência entre contas")
        { }

        public CentroCustoOrigemTransferencia() { }
    }
}
