/*
 * Name-value pair of strings, Nome and Valor, under an integer Id.
 */
namespace TalriBex.ServiceG5.Objects.ConfiguracoesG5
{
    public class Configuracoes
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Valor { get; set; }
    }
}
