/*
 * Event payload published after manual notes are registered. It carries an optional remaining
 * fueling, which NotaManualItemInteracao.Confirmar sends as null, and one fueling per note.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class RegistroNotaManualQuebraContinuidadeEncerrante
  {
    public RegistroNotaManualQuebraContinuidadeEncerrante(IAbastecimento abastecimentoRemanescente, IEnumerable<NotaManualAbastecimento> notasManuaisAbastecimentos)
    {
      AbastecimentoRemanescente = abastecimentoRemanescente;
      NotasManuaisAbastecimentos = notasManuaisAbastecimentos;
    }

    public IAbastecimento AbastecimentoRemanescente { get; protected set; }

    public IEnumerable<NotaManualAbastecimento> NotasManuaisAbastecimentos { get; protected set; }
  }
}
