using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
  public class EntityAtivoFiltroMovimentacaoCtrc<TDto, TService> : EntityOpcao, IEntityAtivosMovimentacaoCtrc<TDto, TService> where TDto : class where TService : IMovimentacaoCtrcModuleService
  {
    public EntityAtivoFiltroMovimentacaoCtrc(IWService service) : base(service)
    {
      // Here "all" carries 99, not the 0 used by the contract filter. The number goes to the
      // service unchanged.
      var lista = new List<KeyValuePair<string, int>>
                    {
                        new KeyValuePair<string, int>("todos", 99),
                    };

      lista.Add(new KeyValuePair<string, int>("concluído", 2));
      lista.Add(new KeyValuePair<string, int>("cancelado", 4));

      Tipos = new Lista<KeyValuePair<string, int>>();
      Tipos.Adicionar(lista);
      Tipos.PosicionarNoPrimeiro();
    }

    public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }

    public override string Descricao
    {
      get
      {
        return "ativos";
      }
    }

    protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
    {
      // Choosing "cancelado", for example, sends Situacao = 4 with the current page and
      // RegistrosPorPagina as the page size.
      var objetoPesquisa = new PesquisaDto { Informacao = new PesquisaMovimentacaoCtrcDto { Situacao = Tipos.ItemSelecionado.Value, Informacao = Informacao }, Pagina = pagina, Tamanho = RegistrosPorPagina };
      return await _service.Canal(async service => await service.Atual(objetoPesquisa).ConfigureAwait(false));
    }
  }
}
