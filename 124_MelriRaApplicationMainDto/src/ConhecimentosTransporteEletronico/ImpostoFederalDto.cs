/*
 * Holds five federal tax amounts as plain decimal properties that all start at zero and have no
 * checks on assignment.
 */
namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class ImpostoFederalDto
    {
        #region Propriedades
        
        public decimal ValorPis { get; set; }

        public decimal ValorCofins { get; set; }

        public decimal ValorIr { get; set; }

        public decimal ValorInss { get; set; }

        public decimal ValorCsll { get; set; }

        #endregion
    }
}
