/*
 * Paged contract-management search option with two integer-keyed filters, billing type and
 * contract status. Each filter starts with a code-0 "all" entry that is selected by default.
 * ExecutarPesquisa puts both selected codes and the search text into a PesquisaGestaoContratoDto
 * and calls Atual through the service channel. Unlike the boleto option, it has no account gate.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contrato;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;
using Otus.Infraestrutura.Events;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
  public class EntityAtivoFiltroGestaoContrato<TDto, TService> : EntityOpcao, IEntityAtivosGestaoContrato<TDto, TService> where TDto : class where TService : IGestaoContratoModuleService
  {
    public EntityAtivoFiltroGestaoContrato(IWService service) : base(service)
    {
      var lista = new List<KeyValuePair<string, int>>
                    {
                        new KeyValuePair<string, int>("todos", 0),
                        new KeyValuePair<string, int>(TipoFaturamentoContrato.tradicional.RetornarDescricao().ToLower(), (int)TipoFaturamentoContrato.tradicional),
                        new KeyValuePair<string, int>(TipoFaturamentoContrato.seguro.RetornarDescricao().ToLower(),  (int)TipoFaturamentoContrato.seguro),
                    };

      Tipos = new Lista<KeyValuePair<string, int>>();
      Tipos.Adicionar(lista);
      Tipos.PosicionarNoPrimeiro();

      // Each status entry looks up its code through ObterPorCodigo and takes both the label and
      // the code from the result. The last entry is the exception: it keeps the code but uses a
      // fixed label instead of the description.
      var listaSituacoes = new List<KeyValuePair<string, int>>
                             {
                               new KeyValuePair<string, int>("todas", 0),
                                    new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.valido).Descricao.ToLower(), StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.valido).Codigo),
                                     new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.cancelado).Descricao.ToLower(), StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.cancelado).Codigo),
                                     new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.vencido).Descricao.ToLower(), StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.vencido).Codigo),
                                     new KeyValuePair<string, int>("vence em 30 dias", StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.venceTrintaDias).Codigo)
                             };

      Situacoes = new Lista<KeyValuePair<string, int>>();
      Situacoes.Adicionar(listaSituacoes);
      // As with Tipos, the first item is the code-0 "todas" entry.
      Situacoes.PosicionarNoPrimeiro();
    }

    /// <summary>
    /// The setter is protected, so only this class or subclasses can swap in a different list.
    /// </summary>
    public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }
    public Lista<KeyValuePair<string, int>> Situacoes { get; protected set; }

    public override string Descricao
    {
      get
      {
        return "ativos";
      }
    }

    protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
    {
      // The status is wrapped in a CodigoDescricaoDto with only Codigo filled in, so Descricao
      // keeps its default value.
      var objetoPesquisa = new PesquisaDto { Informacao = new PesquisaGestaoContratoDto { StatusContrato = new CodigoDescricaoDto() { Codigo = Situacoes.ItemSelecionado.Value }, TipoFaturamento = Tipos.ItemSelecionado.Value, Informacao = Informacao }, Pagina = pagina, Tamanho = RegistrosPorPagina };
      // ConfigureAwait(false) means the code after the call does not resume on the captured
      // context.
      return await _service.Canal(async service => await service.Atual(objetoPesquisa).ConfigureAwait(false));
    }
  }
}
