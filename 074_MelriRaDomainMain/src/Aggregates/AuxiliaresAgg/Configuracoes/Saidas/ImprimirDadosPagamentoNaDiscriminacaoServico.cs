/*
 * Boolean setting for printing payment data in the service description; Boleano receives the value
 * and fixed label, and the parameterless constructor chooses false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDadosPagamentoNaDiscriminacaoServico : Boleano
    {
        public ImprimirDadosPagamentoNaDiscriminacaoServico(bool valor)
            : base(valor, "Imprimir os dados do pagamento na discriminação do serviço")
        { }

        public ImprimirDadosPagamentoNaDiscriminacaoServico()
            : this(false)
        { }
    }
}
