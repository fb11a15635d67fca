/*
 * Email settings record holding Descricao, Assunto and Corpo strings under an integer Id.
 */
namespace TalriBex.ServiceG5.Objects.GerenciadorDeEmail
{
    public class ConfiguracaoDeEmail
    {

        public int Id { get; set; }
        public string Descricao { get; set; }
        public string Assunto { get; set; }
        public string Corpo { get; set; }

    }
}
