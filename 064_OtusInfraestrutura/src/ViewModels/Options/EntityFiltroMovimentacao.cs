/*
 * Movement search option whose constructor builds four filter lists: origin, situation,
 * auxiliary-document status and ordering. The status list is shown only while origin code 2 is
 * selected. ExecutarPesquisa turns the current selections into a paged PesquisaDto and sends it
 * through the service channel to PesquisarMovimentacaoAsync. The lists and the selection-change
 * subscription live as long as the object and are released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.Ordenacoes;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroMovimentacao<TDto,TService,TOrigem> : EntityOpcao, IEntityFiltroMovimentacao<TDto, TService, TOrigem> where TService : IMovimentacaoService<TDto> where TDto : class
    {
        /// <summary>
        /// Holds the subscription to origin selection changes so that Dispose can end it; otherwise
        /// the handler would keep setting ExibirOpcoesStatus.
        /// </summary>
        private readonly IDisposable _disposable;
        public EntityFiltroMovimentacao(IWService service) : base(service)
        {
            OpcoesOrigem = new Lista<CodigoDescricao>();
            // Origins are narrowed by the TOrigem type, the system type and the HabilitadoMEI
            // setting, so the offered list can differ from one installation to another.
            OpcoesOrigem.Adicionar(OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<TOrigem>(),DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI));

            // When additional module 121 is enabled, origin code 1 must be present. If it is
            // missing, it is inserted at index 0. If the filter already returned it, the Existe
            // check prevents a duplicate and the entry keeps its position.
            if (DadosSistema.ContemModuloAdicional(121))
            {
                if (!OpcoesOrigem.Existe(origem => origem.Codigo == 1))
                {
                    OpcoesOrigem.Inserir(OrigensPesquisaMovimentacao.ObterPorCodigo(1), 0 );
                }
            }


            // Selecting origin code 2 sets the status list to Visible; selecting code 1 or any
            // other code collapses it.
            _disposable = OpcoesOrigem.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                ExibirOpcoesStatus = x.Codigo == 2 
                    ? Visibility.Visible 
                    : Visibility.Collapsed;

            });

            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            // Positioning runs after Adicionar, because it needs the items to be present.
            OpcoesSituacao.PosicionarNoUltimo();

            OpcoesStatus = new Lista<TipoStatusDocumentoAuxiliarOrdemServico>();
            OpcoesStatus.Adicionar(CarregadorStatusDavOs.ObterOpcoesAtivas(service));
            OpcoesStatus.Adicionar(StatusDocumentosAuxiliaresOrdensServicos.Todos);

            Ordenacoes = new Lista<Ordenacao>();
            Ordenacoes.Adicionar(ValueObjectService<Ordenacao, OrdenacaoValueObjectRepository>.ObterTodos());
            // Preselects the ordering whose code is 2 as the default sort for the first search.
            Ordenacoes.Posicionar(x => x.Codigo == 2);

            // This is assigned last, so the status list starts hidden whatever the subscription
            // set while the lists were being built.
            ExibirOpcoesStatus = Visibility.Collapsed;
        }




        public override string Descricao => string.Empty;

        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes => new List<SituacaoMovimentacao>
        {
            new Aguardando(),
            new Aprovado(),
            new Atrasado(),
            new Autorizado(),
            new Cancelado(),
            new Concluido(),
            new Contingencia(),
            new Denegado(),
            new Entregue(),
            new Inutilizado(),
            new Pendente(),
            new Pronto(),
            new Rejeitado(),
            new Transmitido(),
            new TransformadoEmDavDavOs(),
            new Todos()
        };

        public Lista<CodigoDescricao> OpcoesOrigem
        {
            get => GetProperty(() => OpcoesOrigem);
            set => SetProperty(() => OpcoesOrigem, value);
        }

        public Lista<SituacaoMovimentacao> OpcoesSituacao
        {
            get => GetProperty(() => OpcoesSituacao);
            set => SetProperty(() => OpcoesSituacao, value);
        }

        public Lista<TipoStatusDocumentoAuxiliarOrdemServico> OpcoesStatus
        {
            get => GetProperty(() => OpcoesStatus);
            set => SetProperty(() => OpcoesStatus, value);
        }

        public Visibility ExibirOpcoesStatus
        {
            get => GetProperty(() => ExibirOpcoesStatus);
            set => SetProperty(() => ExibirOpcoesStatus, value);
        }

        public Lista<Ordenacao> Ordenacoes
        {
            get => GetProperty(() => Ordenacoes);
            set => SetProperty(() => Ordenacoes, value);
        }

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // The query is built before the await, which captures the selections as they were when
            // the search started.
            var pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            var dto = await _service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarMovimentacaoAsync(pesquisa));

            return dto;
        }

        /// <summary>
        /// Reads ItemSelecionado from all four lists, so each list needs a selection before a
        /// search runs. Users without PodeVisualizarTodasMovimentacoes are sent with
        /// FiltrarPorVendedor set to true.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto
            {
                Informacao = new PesquisaMovimentacaoDto
                {
                    Origem = new CodigoDescricaoDto { Codigo = OpcoesOrigem.ItemSelecionado.Codigo, Descricao = OpcoesOrigem.ItemSelecionado.Descricao },
                    StatusDavOs = new CodigoDescricaoDto { Codigo = OpcoesStatus.ItemSelecionado.Codigo, Descricao = OpcoesStatus.ItemSelecionado.Descricao },
                    Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado),
                    Informacao = Informacao,
                    Ordenacao = OrdenacaoProjection.ProjectedAsDto(Ordenacoes.ItemSelecionado),
                    FiltrarPorVendedor = !DadosSistema.PodeVisualizarTodasMovimentacoes
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }


        /// <summary>
        /// Copies only Codigo and Descricao into the DTO; the situation object itself is not sent.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoMovimentacao situacaoMovimentacao)
        {
            return new CodigoDescricaoDto
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }

        /// <summary>
        /// Ends the subscription first, so no selection change reaches the handler while the lists
        /// are being disposed. It then disposes each list and finally the base.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            OpcoesStatus?.Dispose();
            OpcoesSituacao?.Dispose();
            OpcoesOrigem?.Dispose();
            Ordenacoes?.Dispose();
            base.Dispose();
        }
    }
}
