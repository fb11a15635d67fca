/*
 * Links a NumeroCupom to a FarmaciaAutorizacao by id and nests a FarmaciaConfirmacaoAutorizacao.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaConfirmacao
    {
        public int Id { get; set; }

        public string NumeroCupom { get; set; }

        public int FarmaciaAutorizacaoId { get; set; }

        public FarmaciaConfirmacaoAutorizacao ConfirmacaoAutorizacao { get; set; }

    }
}
