/*
 * Links a FarmaciaSolicitacao to a FarmaciaUsuario, held as object and id.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaSolicitacaoVendedor
    {
        public int Id { get; set; }
        public FarmaciaUsuario FarmaciaUsuario { get; set; }
        public int FarmaciaUsuarioId { get; set; }
    }
}
