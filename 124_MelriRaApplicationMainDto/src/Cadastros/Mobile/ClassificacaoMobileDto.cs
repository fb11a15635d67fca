/*
 * Carries a classification's integer Codigo and its Descricao, which starts as an empty string
 * rather than null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ClassificacaoMobileDto
    {
    
        public int Codigo { get; set; }
        
        private string descricao = string.Empty;
        public string Descricao { get => descricao; set => descricao = value; }
    
        public ClassificacaoMobileDto() { }
    }
}
