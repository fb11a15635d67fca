/*
 * Holds the filters for a search over inactive payable and receivable entries and runs that search
 * through the TService channel. Three lists supply the situation, the ordering and the due-date
 * option; the situation starts on the configured default, and the other two start on their first
 * entry. A subscription moves the situation whenever the due-date option changes.
 * ObterObjetoPesquisa turns the three selections plus the inherited Informacao into a PesquisaDto,
 * and Dispose ends the subscription before disposing the lists.
 */
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts;
using System;
using System.Reactive.Linq;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Caixa;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnumBase;
using MelriRa.Infrastructure.Crosscutting.Model.Financeiros.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos.OpcoesPesquisaVencimento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Reactive;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityInativoFiltroPagarReceber<TDto, TService> : EntityOpcao, IEntityInativosFiltroPagarReceber<TDto, TService>
        where TDto : class
        where TService : IPesquisaAtivosInativosCustom
    {
        /// <summary>
        /// Subscription to due-date option changes, kept so Dispose can end it.
        /// </summary>
        private readonly IDisposable _disposable;
        public EntityInativoFiltroPagarReceber(IWService service) : base(service)
        {
            Situacoes = new Lista<Situacao>();
            Situacoes.Adicionar(ValueObjectService<Situacao, SituacaoValueObjectRepository>.ObterTodos());
            // The default situation is the entry whose Codigo equals the financial configuration's
            // OpcaoSituacaoPadrao value, read once at construction.
            Situacoes.Posicionar(x => x.Codigo == ConfiguracaoDto.Financeiro.OpcaoSituacaoPadrao.Valor);
            Ordenacoes = new Lista<Ordenacao>();
            Ordenacoes.Adicionar(ValueObjectService<Ordenacao, OrdenacaoValueObjectRepository>.ObterTodos());
            Ordenacoes.PosicionarNoPrimeiro();
            OpcoesVencimento = new Lista<OpcaoPesquisaVencimento>();
            OpcoesVencimento.Adicionar(OpcoesPesquisaVencimento.Dados);
            OpcoesVencimento.PosicionarNoPrimeiro();
            _disposable = OpcoesVencimento.WhenAlterouItemSelecionado.Subscribe(opcao =>
            {
                var item = OpcoesPesquisaVencimento.ObterPorCodigo(opcao.Codigo);
                // The due-date option is looked up again by its Codigo so its type can be tested.
                // An IPendente option moves the situation to code 1, an IAtrasada option moves it
                // to code 2, and any other option moves it to code 7, replacing whatever situation
                // the user picked earlier.
                if (item is IPendente) { Situacoes.Posicionar(x => x.Codigo == 1); }
                else if (item is IAtrasada) { Situacoes.Posicionar(x => x.Codigo == 2); }
                else { Situacoes.Posicionar(x => x.Codigo == 7); }
            });
        }

        public override string Descricao
        {
            get
            {
                return "inativos";
            }
        }
        public Lista<OpcaoPesquisaVencimento> OpcoesVencimento { get; set; }
        public Lista<Situacao> Situacoes { get; set; }
        public Lista<Ordenacao> Ordenacoes { get; set; }

        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            // Re-selecting the first due-date option when none is selected lets the
            // OpcaoVencimento code and description below be read.
            if (!OpcoesVencimento.PossuiItemSelecionado)
            {
                OpcoesVencimento.PosicionarNoPrimeiro();
            }
            // The situation and the due-date option are sent as code and description pairs, while
            // the ordering goes through OrdenacaoProjection to become its DTO.
            return new PesquisaDto
            {
                Informacao = new PesquisaPagarReceberDto
                {
                    Situacao = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto
                    {
                        Codigo = Situacoes.ItemSelecionado.Codigo,
                        Descricao = Situacoes.ItemSelecionado.Descricao
                    },
                    Informacao = Informacao,
                    Ordenacao = OrdenacaoProjection.ProjectedAsDto(Ordenacoes.ItemSelecionado),
                    OpcaoVencimento = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Codigo = OpcoesVencimento.ItemSelecionado.Codigo, Descricao = OpcoesVencimento.ItemSelecionado.Descricao }
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // The request is built before the channel call, using the requested page and
            // RegistrosPorPagina as the page size.
            var objetoPesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service =>
            {
                return await service.PesquisarInativosAsync(objetoPesquisa);
            });
        }

        public override void Dispose()
        {
            // The subscription is ended first, so no due-date change reaches Situacoes while the
            // lists are being disposed; the base class is disposed last.
            _disposable?.Dispose();
            OpcoesVencimento?.Dispose();
            Situacoes?.Dispose();
            Ordenacoes?.Dispose();
            base.Dispose();
        }
    }
}
