/*
 * Navigates by string region and view names. AbrirVisao takes a limparJornada flag that defaults
 * to true and Prism NavigationParameters that default to null.
 */
using Prism.Regions;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRegionManagerService
    {
        void AbrirVisao(string regiao, string visao, bool limparJornada = true, NavigationParameters parametros = null);
        void DesativarVisao(string regiao);
        void RemoverVisao(string regiao);
        void AbrirUltimaVisaoAtiva(string regiao);
    }
}
