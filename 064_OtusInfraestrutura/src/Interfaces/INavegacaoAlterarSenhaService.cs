/*
 * One void, argumentless method, AlterarSenha, so implementations act entirely from their own
 * state.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface INavegacaoAlterarSenhaService
    {
        void AlterarSenha();
    }
}
