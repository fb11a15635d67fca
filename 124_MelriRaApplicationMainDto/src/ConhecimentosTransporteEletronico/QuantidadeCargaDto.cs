/*
 * Holds one cargo quantity with its value, unit and measure type text; the unit defaults to Kg and
 * TipoMedida to an empty string.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class QuantidadeCargaDto
    {
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
        public UnidadeMedidaCarga UnidadeMedidaCarga { get; set; } = UnidadeMedidaCarga.Kg;

        public string TipoMedida
        {
            get => tipoMedida;
            set => tipoMedida = value;
        }

        private string tipoMedida = string.Empty;
    }
}
