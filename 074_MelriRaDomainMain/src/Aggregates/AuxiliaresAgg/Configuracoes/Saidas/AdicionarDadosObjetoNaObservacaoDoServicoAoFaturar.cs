/*
 * Yes/no setting for adding the object's data to the service note when billing; Boleano gets the
 * value and a fixed label, and the parameterless constructor passes false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar : Boleano
    {
        public AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar(bool valor)
            : base(valor, "Adicionar os dados do objeto na observação do serviço ao faturar")
        { }

        public AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar()
            : this(false)
        { }
    }
}
