/*
 * Sex values; PessoaCompleta maps empty or unrecognised input to Nenhum, the zero default.
 */
namespace TalriBex.ServiceDbf.Enums {
    public enum Sexo {
        Nenhum = 0,
        Feminino = 1,
        Masculino = 2
    }
}
