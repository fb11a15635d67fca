/*
 * Lightweight seller record with id, name and code; unlike the other DTOs here, its fields start
 * as null rather than as empty strings.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class VendedorMobileDto
    {
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string nome;
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        private string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
    }
}
