/*
 * Entity type for the form; it holds no data or behaviour.
 */
namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class MinisterioSaude
    {
        public MinisterioSaude()
        {
        }
    }
}
