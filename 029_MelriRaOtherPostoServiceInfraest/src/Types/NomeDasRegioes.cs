/*
 * Holds a shared, writable static string field whose value is RegiaoTrabalho.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class NomeDasRegioes
    {
        public static string RegiaoTrabalho = "RegiaoTrabalho";
    }
}
