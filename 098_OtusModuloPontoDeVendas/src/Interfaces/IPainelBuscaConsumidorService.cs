/*
 * Search panel list contract that also exposes a read-side person repository.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelBuscaConsumidorService<TItem> : IPainelBuscaService<TItem>, IPainelLista<TItem>
    {
        IPessoaRepositoryRead PessoaRepositoryRead { get; }
    }
}
