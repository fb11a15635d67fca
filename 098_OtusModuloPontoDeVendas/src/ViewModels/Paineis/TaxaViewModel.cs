/*
 * Pairs a Taxa with a network name for display, for example as a list item whose text comes from
 * ToString. Reading Taxa.Descricao there requires a non-null Taxa.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class TaxaViewModel
    {
        public TaxaViewModel(Taxa taxa, string rede)
        {
            Taxa = taxa;
            Rede = rede;
        }

        public Taxa Taxa { get; protected set; }

        public string Rede { get; protected set; }

        public override string ToString()
        {
            return $"Rede: {Rede} Tipo: {Taxa.Descricao}";
        }
    }
}
