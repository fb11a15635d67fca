/*
 * Input for network setup: session number plus a raw configuration string.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatConfigurarInterfaceRede : ISatNumeroSessao
    {
        string DadosConfiguracao { get; set; }
    }
}
