/*
 * Interaction item for recording manual invoices against a break in totalizer continuity. The user
 * enters a note number and a volume for each note. Each note in Notas lowers TotalLitros from the
 * response's total, because the list's change event recomputes it. Confirmar then creates one
 * fueling per note through the service and registers each fueling on the response. It finally
 * publishes all of them in a single event. Limpar empties the notes and restores the full total.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class NotaManualItemInteracao :
    ItemInteracaoBase<NotaManualItemInteracao, QuebraContinuidadeEncerranteResponse>, IQuebraContinuidadeEncerrante
  {
    /// <summary>
    /// Leaves Notas, the commands and QuebraContinuidadeEncerrante null; only the other constructor
    /// yields a usable item.
    /// </summary>
    public NotaManualItemInteracao()
    {
    }

    public NotaManualItemInteracao(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerrante) : base("Registrar nota manual", quebraContinuidadeEncerrante)
    {
      TotalLitros = quebraContinuidadeEncerrante.TotalLitros;
      Notas = new Lista<NotaManualVolumeViewModel>();
      Notas.AlterouEvent += NotasOnAlterouEvent;
      AdicionarNotaCommand = new DelegateCommand(AdicionarNota, PodeAdicionarNota);
      RemoverNotaCommand = new DelegateCommand(RemoverNota, PodeRemoverNota);
      QuebraContinuidadeEncerrante = quebraContinuidadeEncerrante;
    }

    #region Eventos

    private void NotasOnAlterouEvent(object sender, IEnumerable<NotaManualVolumeViewModel> notaManualVolumeViewModels)
    {
      // Remaining litres are the total carried by Valor minus the listed volumes. Example: total
      // 100 with notes of 30 and 20 leaves 50.
      TotalLitros = Valor.TotalLitros - notaManualVolumeViewModels.Sum(x => x.Volume);
    }

    #endregion

    #region Métodos Privados

    private void AdicionarNota()
    {
      Notas.Adicionar(new NotaManualVolumeViewModel(NumeroNota, Volume));
      NumeroNota = 0;
      Volume = 0;
      // Flipping the flag, rather than setting it to true, changes the property on every add, so a
      // binding sees a new value each time.
      FocoNaNota = !FocoNaNota;
    }

    private bool PodeAdicionarNota()
    {
      // A volume larger than the remaining litres is refused. With 50 left, 60 fails, while 50
      // passes and leaves 0. A repeated note number is also refused.
      if (NumeroNota > 0 &&
        Volume > 0 &&
        (TotalLitros - Volume) >= 0)
        return !Notas.Existe(x => x.Numero == NumeroNota);

      return false;
    }

    private void RemoverNota()
    {
      Notas.Remover(Notas.ItemSelecionado);
    }

    private bool PodeRemoverNota()
    {
      return Notas.PossuiItemSelecionado;
    }

    #endregion

    #region Propriedades Públicas

    public decimal TotalLitros
    {
      get { return GetProperty(() => TotalLitros); }
      set { SetProperty(() => TotalLitros, value); }
    }

    public int NumeroNota
    {
      get { return GetProperty(() => NumeroNota); }
      set { SetProperty(() => NumeroNota, value); }
    }

    public decimal Volume
    {
      get { return GetProperty(() => Volume); }
      set { SetProperty(() => Volume, value); }
    }

    public bool FocoNaNota
    {
      get { return GetProperty(() => FocoNaNota); }
      set { SetProperty(() => FocoNaNota, value); }
    }

    public Lista<NotaManualVolumeViewModel> Notas { get; set; }

    #endregion

    #region Comandos

    public ICommand AdicionarNotaCommand { get; set; }
    public ICommand RemoverNotaCommand { get; set; }
    public override NotaManualItemInteracao Build()
    {
      // Returns a fresh item from the same response, with an empty note list and the full total.
      return new NotaManualItemInteracao(Valor);
    }

    public override void Limpar()
    {
      Notas.Limpar();
      // With the list emptied, the remaining litres go back to the response's full total.
      TotalLitros = QuebraContinuidadeEncerrante.TotalLitros;
    }

    public void Confirmar(IWService service, IEventPublisher eventPublisher)
    {
      // ToList forces every service call to run before the event is published, since Select alone
      // is lazy.
      var notasManuaisAbastecimentos = Notas.Itens.Select(nota =>
      {
        // Creates the fueling for the nozzle in Valor.IdBico, using the note's volume and number.
        var abastecimento = service.Canal<IPostoCombustivelModuleService, AbastecimentoDto>(x => x.AdicionarAbastecimentoNotaManual(Valor.IdBico, nota.Volume, nota.Numero))
          .Morfar();

        QuebraContinuidadeEncerrante.RegistrarAbastecimentosNotas(abastecimento);

        return new NotaManualAbastecimento(nota.Numero, abastecimento);
      }).ToList();

      // No remaining fueling is sent here; only the per-note fuelings are.
      eventPublisher.Publish(new RegistroNotaManualQuebraContinuidadeEncerrante(null, notasManuaisAbastecimentos));
    }

    #endregion Comandos

    /// <summary>
    /// Set only by the constructor that takes the response.
    /// </summary>
    public QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; }   
  }
}
