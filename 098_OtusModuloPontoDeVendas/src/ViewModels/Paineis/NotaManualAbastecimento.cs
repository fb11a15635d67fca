/*
 * Pairs a manual invoice number with the fueling that NotaManualItemInteracao.Confirmar created
 * for it.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class NotaManualAbastecimento
  {
    public NotaManualAbastecimento(int numeroNotaFiscal, IAbastecimento abastecimento)
    {
      NumeroNotaFiscal = numeroNotaFiscal;
      Abastecimento = abastecimento;
    }

    public int NumeroNotaFiscal { get; protected set; }

    public IAbastecimento Abastecimento { get; protected set; }
  }
}
