/*
 * Carries a tank's reference, number, description, nominal capacity and quantity for a volume
 * adjustment; the strings start empty and the numbers start at zero, so an unset instance reads as
 * blank values rather than null.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis
{
    public class AjusteVolumeDto
    {
        private string tanqueReferencia = string.Empty;
        private string descricao = string.Empty;

        public string TanqueReferencia { get => tanqueReferencia; set => tanqueReferencia = value; }
        public int Numero { get; set; }
        public string Descricao { get => descricao; set => descricao = value; }
        public decimal CapacidadeNominal { get; set; }
        public decimal Quantidade { get; set; }
    }
}
