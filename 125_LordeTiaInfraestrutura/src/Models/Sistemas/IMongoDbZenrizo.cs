/*
 * Declares install, update and uninstall operations, with no parameters or results.
 */
namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public interface IMongoDbZenrizo
    {
        void Instalar();
        void Atualizar();
        void Desinstalar();
    }
}
