/*
 * Binds a raw-material line supplied by a linked production order. The line's quantity is not
 * typed in; it comes from the output stock of the linked order that the user selects through a
 * validated command. ObterDto returns the DTO as it stands.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ValidateRules;

namespace Otus.Modulo.OrdensDemontagem.ViewModels
{
  public class ItemEstoqueOrdemProducaoVinculadaViewModel : BindableBase, IItemEstoqueOrdemProducaoViewModel
  {
    public ItemEstoqueOrdemProducaoVinculadaViewModel(ItemEstoqueOrdemProducaoDto dto, bool podeEditar)
    {
      Dto = dto;
      PodeEditar = podeEditar;
      // Quantidade is a plain auto-property, so the view is notified only where PropertyChanged is
      // raised explicitly, as in the selection callback.
      Quantidade = Dto.EstoqueSaida.Quantidade;
    }

    public ISelecaoCommandParameter OrdemProducaoCommandParameter
    {
      get
      {
        var cmd = new SelecaoValidacaoCommandParameter<OrdemProducaoDto>("OrdemProducaoListaView",
         ordemDto =>
         {
           Dto.EstoqueSaida = ordemDto.ProdutoProduzido.EstoqueSaida;
           Quantidade = Dto.EstoqueSaida.Quantidade;
           RaisePropertyChanged(() => Quantidade);
         },
         new ValidateParameter<OrdemProducaoDto>(ordemDto => ordemDto.Id.Equals(Dto.OrdemProducaoVinculadaReferencia)
            && ordemDto.Situacao.Codigo.Equals(2),
            string.Format("Selecione a ordem de desmontagem '{0}' concluída!", Dto.OrdemProducaoVinculadaDescricao)));

        // The linked order's reference is passed to the list view under the key
        // InformacaoPesquisa.
        cmd.AdicionarParametro("InformacaoPesquisa", Dto.OrdemProducaoVinculadaReferencia);

        return cmd;
      }
    }

    public ItemEstoqueOrdemProducaoDto ObterDto()
    {
      return Dto;
    }

    public decimal Quantidade { get; set; }
    public ItemEstoqueOrdemProducaoDto Dto { get; private set; }

    public bool PodeEditar
    {
      get { return GetProperty(() => PodeEditar); }

      set
      {
        SetProperty(() => PodeEditar, value);
      }
    }
  }
}
