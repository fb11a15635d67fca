/*
 * Factory whose Criar returns a covariant TCFe.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ICFeFactory<out TCFe>
    {
        TCFe Criar();
    }
}
