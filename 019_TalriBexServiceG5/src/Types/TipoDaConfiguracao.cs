/*
 * Nine setting value kinds valued 0 to 8, with Texto as the default.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDaConfiguracao
    {
        Texto,
        TextoNaoEditavel,
        TextoSenha,
        Inteiro,
        Real,
        Bool,
        Selecao,
        Opcao,
        SelecaoDesvincular
    }
}
