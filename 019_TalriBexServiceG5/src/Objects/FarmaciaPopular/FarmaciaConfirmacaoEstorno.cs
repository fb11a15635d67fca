/*
 * Holds a CodigoEstorno with its CodigoRetorno and MensagemRetorno, linked by FarmaciaEstornoId.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaConfirmacaoEstorno
    {
        public int Id { get; set; }
        public string CodigoEstorno { get; set; }

        public string CodigoRetorno { get; set; }
        public string MensagemRetorno { get; set; }

        public int FarmaciaEstornoId { get; set; }

    }
}
