/*
 * Carries only a description, which starts as an empty string.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class AutorDto
    { 
        public string Descricao { get; set; } = string.Empty;
    }
}
