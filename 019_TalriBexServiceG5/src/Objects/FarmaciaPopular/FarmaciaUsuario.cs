/*
 * Maps a FarmaciaUsuario Id to an integer PessoaId, nothing more.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaUsuario
    {
        public int Id { get; set; }
        public int PessoaId { get; set; }
    }
}
