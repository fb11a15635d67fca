/*
 * Read-only database setting exposing only a path, named Caminho.
 */
namespace TalriBex.Framework.Systems.Interfaces.Views
{
    public interface IConfiguracaoBancoDeDados
    {
        string Caminho { get; }
    }
}
