/*
 * Pairs a component name, empty by default, with its decimal amount.
 */
namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class ComponenteValorPrestacaoDto
    {
        public string Nome { get; set; } = string.Empty;
        public decimal Valor { get; set; }
    }
}
