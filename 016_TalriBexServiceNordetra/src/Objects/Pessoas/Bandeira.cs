/*
 * Holds a card administrator's description, copied once at construction and read-only afterwards.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Bandeira
    {
        public Bandeira(Tb_Cartao_Administradora administradora)
        {
            Descricao = administradora.Descricao;
        }

        public string Descricao { get; }
    }
}
