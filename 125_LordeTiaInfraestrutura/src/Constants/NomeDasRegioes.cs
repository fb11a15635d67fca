/*
 * Fixed region name string, kept in one constant for callers to share.
 */
namespace LordeTia.Infraestrutura.Constants
{
    public class NomeDasRegioes
    {
        public const string RegiaoTrabalho = "RegiaoTrabalho";
    }
}
