/*
 * Six-member enum with implicit values 0 to 5.
 */
namespace TalriBex.ServicesNorronor.Types
{
    public enum TipoCadastroPessoa
    {
        /// <summary>
        /// As the first member it is 0, so an unset field holds Nenhuma.
        /// </summary>
        Nenhuma,
        Vendedor,
        Tecnico,
        Fornecedor,
        Cliente,
        Transportadora,
    }
}
