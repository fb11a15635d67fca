namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Fuel station service. Criar comes before Conectar, and Desconectar ends the connection.
    /// </summary>
    public interface IPostoService
    {
        /// <summary>
        /// Método responsável por criar o posto
        /// </summary>
        void Criar();

        /// <summary>
        /// Método responsável por conectar o posto
        /// </summary>
        void Conectar();

        /// <summary>
        /// Método responsável por desconectar o posto
        /// </summary>
        void Desconectar();
    }
}
