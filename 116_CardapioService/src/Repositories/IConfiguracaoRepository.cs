/*
 * Reads and saves the single service configuration.
 */
using CardapioService.Models;

namespace CardapioService.Repositories
{
    public interface IConfiguracaoRepository
    {
        ConfiguracaoModel Obter();
        void Salvar(ConfiguracaoModel configuracao);
    }
}
