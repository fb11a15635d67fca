/*
 * Product type codes 0 and 1, with 9 meaning not applicable.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Types
{
    public enum TipoProduto
    {
        PerfumariaToucadorHigienePessoal = 0,
        Medicamentos = 1,
        NaoSeAplica = 9
    }
}
