/*
 * Overrides Titulo and Valor with separate backing fields that start empty, store assigned values
 * and still reject null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class TextoDtoNull : TextoDto
    {
        private string titulo = string.Empty;
        public override string Titulo
        {
            get => titulo;
            set => titulo = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string valor = string.Empty;
        public override string Valor
        {
            get => valor;
            set => valor = value ?? throw new System.ArgumentNullException(nameof(value));
        }
    }
}
