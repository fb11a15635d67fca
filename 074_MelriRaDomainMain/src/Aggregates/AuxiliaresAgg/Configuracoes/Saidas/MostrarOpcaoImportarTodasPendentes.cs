/*
 * Boolean setting controlling whether the option to import all entries pending closing is shown;
 * the parameterless constructor leaves Boleano's defaults.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MostrarOpcaoImportarTodasPendentes : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public MostrarOpcaoImportarTodasPendentes(bool valor) : base(valor, "Mostrar opção 'Importar todas as pendentes de fechamento'")
        {
        }

        public MostrarOpcaoImportarTodasPendentes()
        {
        }
    }
}
