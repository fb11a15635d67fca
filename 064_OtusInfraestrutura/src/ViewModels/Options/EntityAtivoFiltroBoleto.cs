using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.BoletoModule;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Events;

namespace Otus.Infraestrutura.ViewModels.Options
{
  public class EntityAtivoFiltroBoleto<TDto, TService> : EntityOpcao, IEntityAtivosBoleto<TDto, TService> where TDto : class where TService : IBoletoModuleService
  {
    public EntityAtivoFiltroBoleto(IWService service, IEventPublisher eventPublisher) : base(service)
    {
      Situacoes = new Lista<KeyValuePair<string, SituacaoBoleto>>();
      Situacoes.Adicionar(HelperEnum.ObterParDeValores<SituacaoBoleto>());
      Situacoes.Posicionar(x => x.Value == SituacaoBoleto.todos);

      SituacoesAntecipacao = new Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>>();
      SituacoesAntecipacao.Adicionar(HelperEnum.ObterParDeValores<SituacaoAntecipacaoBoleto>());
      SituacoesAntecipacao.Posicionar(x => x.Value == SituacaoAntecipacaoBoleto.todos);


      // The publisher is not stored; this subscription is the only use of it. Conta stays null
      // until the first event arrives, so searching stays blocked until then.
      eventPublisher.GetEvent<AlterouContaSelecionadaEvent>().Subscribe(@event =>
      {
        Conta = @event.Conta;
      });
    }

    public ContaDto Conta { get; set; }
    /// <summary>
    /// The new modifier hides an inherited member with the same name. Code in the base class that
    /// uses Situacoes still sees its own member, not this list.
    /// </summary>
    public new Lista<KeyValuePair<string, SituacaoBoleto>> Situacoes { get { return base.GetProperty(() => Situacoes); } set { base.SetProperty(() => Situacoes, value); } }
    public Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>> SituacoesAntecipacao { get { return base.GetProperty(() => SituacoesAntecipacao); } set { base.SetProperty(() => SituacoesAntecipacao, value); } }
    public override string Descricao
    {
      get
      {
        return "Ativos";
      }
    }

    /// <summary>
    /// The short argument is ignored. The result depends only on whether Conta is set and is not a
    /// ContaDtoNull instance.
    /// </summary>
    protected override bool PodePesquisar(short arg)
    {
      return Conta.IsNotNull() && !Conta.Is<ContaDtoNull>();
    }

    /// <summary>
    /// Every list's ItemSelecionado and Conta are dereferenced here, so each needs a value. Tamanho
    /// comes from the inherited RegistrosPorPagina.
    /// </summary>
    protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
    {
      return await _service.Canal(async service => await service.PesquisarBoletos(new PesquisaDto
      {
        Informacao = new PesquisaBoletoDto
        {
          Informacao = Informacao,
          NumeroConta = Conta.Codigo,
          DataTipo = Data.ItemSelecionado.Valor,
          DataInicial = Data.DataPesquisa.DataInicial,
          DataFinal = Data.DataPesquisa.DataFinal,
          Situacao = Situacoes.ItemSelecionado.Value,
          SituacaoAntecipacao = SituacoesAntecipacao.ItemSelecionado.Value
        },
        Pagina = pagina,
        Tamanho = RegistrosPorPagina
      }).ConfigureAwait(false));
    }
  }
}
