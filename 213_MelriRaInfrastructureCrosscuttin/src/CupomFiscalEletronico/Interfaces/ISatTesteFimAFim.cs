/*
 * Input for the end-to-end test: session number and sale data string.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatTesteFimAFim : ISatNumeroSessao
    {
        string DadosVenda { get; set; }
    }
}
