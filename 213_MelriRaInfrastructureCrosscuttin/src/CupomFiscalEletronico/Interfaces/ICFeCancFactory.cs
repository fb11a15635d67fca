/*
 * Factory whose Criar returns a covariant TCFeCanc.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ICFeCancFactory<out TCFeCanc>
    {
        TCFeCanc Criar();
    }
}
