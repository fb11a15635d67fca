/*
 * Drives a paged search for inactive boletos on one bank account: two enum-backed lists hold the
 * chosen boleto situation and advance situation, and an event subscription keeps the current
 * account in Conta. PodePesquisar refuses to search until Conta holds a usable account, and
 * ExecutarPesquisa sends the account id, both selections, the page number and RegistrosPorPagina
 * through the TService channel.
 */
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Boletos;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnumBase;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Reactive;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityInativoFiltroBoleto<TDto, TService> : EntityOpcao, IEntityInativoBoleto<TDto, TService>
        where TDto : class
        where TService : IBoletoModuleService
    {
        public EntityInativoFiltroBoleto(IWService service, IEventPublisher eventPublisher) : base(service)
        {
            Situacoes = new Lista<KeyValuePair<string, SituacaoBoleto>>();
            Situacoes.Adicionar(HelperEnum.ObterParDeValores<SituacaoBoleto>());
            Situacoes.Posicionar(x => x.Value == SituacaoBoleto.Todos);

            SituacoesAntecipacao = new Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>>();
            SituacoesAntecipacao.Adicionar(HelperEnum.ObterParDeValores<SituacaoAntecipacaoBoleto>());
            SituacoesAntecipacao.Posicionar(x => x.Value == SituacaoAntecipacaoBoleto.Todos);
            // Conta is overwritten on every published account change; until the first event
            // arrives it stays null and PodePesquisar returns false.
            eventPublisher.GetEvent<Infraestrutura.Events.AlterouContaSelecionadaEvent>().Subscribe(@event => Conta = @event.Conta);
        }
        public ContaDto Conta { get; set; }
        public Lista<KeyValuePair<string, SituacaoBoleto>> Situacoes
        {
            get { return GetProperty(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }
        public Lista<KeyValuePair<string, SituacaoAntecipacaoBoleto>> SituacoesAntecipacao
        {
            get { return GetProperty(() => SituacoesAntecipacao); }
            set { SetProperty(() => SituacoesAntecipacao, value); }
        }
        public override string Descricao
        {
            get
            {
                return "Inativos";
            }
        }

        protected override bool PodePesquisar(Int16 arg)
        {
            // Both a null Conta and a ContaDtoNull instance block the search, so searching is
            // refused before any account event and also when the event carried a ContaDtoNull.
            return Conta.IsNotNull() && !Conta.Is<ContaDtoNull>();
        }
        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service =>
            {
                return await service.PesquisarInativosAsync(new PesquisaDto
                {
                    Informacao = new PesquisaBoletoDto
                    {
                        IdContaBancaria = Conta.Id,
                        SituacaoBoleto = (SituacaoBoleto)Enum.Parse(typeof(SituacaoBoleto), Situacoes.ItemSelecionado.Value.ToString()),
                        SituacaoAntecipacao = (SituacaoAntecipacaoBoleto)Enum.Parse(typeof(SituacaoAntecipacaoBoleto), SituacoesAntecipacao.ItemSelecionado.Value.ToString())
                    },
                    Pagina = pagina,
                    Tamanho = RegistrosPorPagina

                });
            });
        }
    }
}
