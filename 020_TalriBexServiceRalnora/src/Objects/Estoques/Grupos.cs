/*
 * Id and Descricao pair whose Ativo is fixed true and cannot be set.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Grupos
    {
        public int Id { get; set; }
        public bool Ativo => true;
        public string Descricao { get; set; }
    }
}
