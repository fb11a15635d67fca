/*
 * Wraps one string value that starts empty, so an unassigned instance reads empty rather than
 * null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class AdicionarSenhaDto
    {
        private string   _valor = string.Empty;
        public virtual string Valor
        {
            get => _valor;
            set => _valor = value;
        }
    }
}
