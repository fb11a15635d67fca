/*
 * Two void, argumentless calls, PreAutenticar and TrocarEmpresa, which implementations carry out
 * from their own state.
 */
using Prism.Regions;

namespace Otus.Infraestrutura.Interfaces
{
    public interface INavegacaoPreAutenticacaoService
    {
        void PreAutenticar();
        void TrocarEmpresa();
    }
}
