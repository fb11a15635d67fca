/*
 * Backs a combo box of option kinds and swaps in a matching view model when the selection changes.
 * The constructor fills Itens and then selects the first item, which builds the initial ViewModel.
 * Every view model it creates receives the constructor's dto.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
  public class TipoComboBoxViewModel : BindableBase
  {
    /// <summary>
    /// Handed to each view model built on selection, so it is assigned before Selecionado.
    /// </summary>
    private readonly EmailModeloDto _dto;

    public ObservableCollection<Tipo> Itens { get; set; } = new ObservableCollection<Tipo>();

    public TipoComboBoxViewModel( EmailModeloDto dto )
    {
      _dto = dto;
      Itens.Add(new PorAniversariantes());

      // The animal option appears only when DadosSistema.IsPet is true, shifting the later items.
      if( DadosSistema.IsPet ) 
        Itens.Add(new PorAnimaisAniversariantes());

      Itens.Add(new PorTipoCadastro());
      Itens.Add(new PorSegmentacaoPessoa());
      Itens.Add(new PorPessoaComContratoAtivo());
      Itens.Add(new PorAgendamento());
      // Selecting PorAniversariantes runs the change callback, so ViewModel is set once
      // construction ends.
      Selecionado = Itens.FirstOrDefault();
    }

    public Tipo Selecionado 
    { 
      get { return GetProperty( () => Selecionado ); }
      // The callback runs only when the value actually changes, so reselecting the same item keeps
      // the current view model.
      set { SetProperty( () => Selecionado, value, () =>
      {
        MalaDiretaBase vm;

        if (!Selecionado.Is<PorAniversariantes>())
        {
          if (!Selecionado.Is<PorTipoCadastro>())
          {
            if (!Selecionado.Is<PorAnimaisAniversariantes>())
            {
              if (!Selecionado.Is<PorSegmentacaoPessoa>())
              {
                if (!Selecionado.Is<PorPessoaComContratoAtivo>())
                {
                  // A selection matching none of these checks keeps the current ViewModel.
                  vm = Selecionado.Is<PorAgendamento>()
                    ? new MalaDiretaAgendamentosViewModel(_dto) as MalaDiretaBase
                    : ViewModel;
                }
                else
                {
                  vm = new MalaDiretaPessoaComContratoAtivoViewModel(_dto);
                }
              }
              else
              {
                vm = new MalaDiretaSegmentacaoPessoaViewModel(_dto);
              }
            }
            else
            {
              vm = new MalaDiretaAnimaisAniversarianteViewModel(_dto);
            }
          }
          else
          {
            vm = new MalaDiretaTipoCadastroViewModel(_dto);
          }
        }
        else
        {
          vm = new MalaDiretaAniversarianteViewModel(_dto);
        }
        
        ViewModel = vm;
        ViewModel.ProjectedAsViewModel();
      }); }
    }

    public MalaDiretaBase ViewModel
    {
      get { return GetProperty( () => ViewModel ); }
      set
      {
        SetProperty( () => ViewModel, value );
        // This fires even when the same instance is reassigned, as in the fallback branch above.
        RaisePropertyChanged( () => ViewModel );
      }
    }
  }
}
