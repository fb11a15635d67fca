/*
 * Creates the shared Sat builder, sets the activation code, then attaches this brand's native
 * declarations object, in that chained order.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Epson
{
    public class Epson : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(EpsonDeclaracoes.Criar());
        }
    }
}
