/*
 * Three-member enum with implicit values 0 to 2.
 */
namespace TalriBex.ServicesNorronor.Types
{
    public enum Sexo
    {
        /// <summary>
        /// As the first member it is 0, so an unset field holds Nenhum.
        /// </summary>
        Nenhum,
        Feminino,
        Masculino
    }
}
