/*
 * Holds the advanced filter state for searching movements, with the generic TOrigem choosing which
 * origin set and which situations are offered. It keeps a date range, a person, a segmentation
 * type, number and series text, and combos for origin, situation, DAV/OS status, number-match kind
 * and sort order. The constructor fills every combo and subscribes to origin changes so that the
 * status combo is shown only for the origin whose Codigo is 2. ObterObjetoPesquisa turns the
 * current values into a PesquisaAvancadaMovimentacaoDto inside a paged PesquisaDto. Dispose ends
 * the subscription and disposes each combo before the base.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoMovimentacao<TOrigem> : FiltroAvancadoBase
    {
        /// <summary>
        /// Subscription to origin selection changes, kept so Dispose can end it.
        /// </summary>
        private readonly IDisposable _disposable;

        protected FiltroAvancadoMovimentacao(IWService service) : base(service)
        {
            // Unlike a date-only reset, these keep the time of day: the range runs from exactly
            // one day ago to now.
            DataInicial = DateTime.Now.AddDays(-1.0);
            DataFinal = DateTime.Now;

            OpcoesOrigem = new Lista<CodigoDescricao>();
            // The origins for TOrigem are narrowed by the system type and the MEI flag before
            // being offered.
            OpcoesOrigem.Adicionar(OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<TOrigem>(),
                                                                               DadosSistema.Sistema.Tipo,
                                                                               DadosSistema.HabilitadoMEI));

            // Only the origin with Codigo 2 makes the status combo visible; any other selection
            // collapses it.
            _disposable = OpcoesOrigem.WhenAlterouItemSelecionado.Subscribe(x => ExibirOpcoesStatus = x.Codigo == 2 ? Visibility.Visible : Visibility.Collapsed);

            OpcoesSituacao = new Lista<SituacaoMovimentacao>();

            // Recebido is added only for entry origins and goes in first, ahead of the shared
            // situations.
            if (typeof(TOrigem) == typeof(IOrigemEntrada))
                OpcoesSituacao.Adicionar(new Recebido()); // Esta situação apenas poderá ser utilizada para consulta de movimentação de entrada.

            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoUltimo();

            DesvincularPessoaCommand = new DelegateCommand(new Action(DesvincularPessoa), new Func<bool>(PodeDesvincularPessoa));
            DesvincularTipoSegmentacaoCommand = new DelegateCommand(new Action(DesvincularTipoSegmentacao), new Func<bool>(PodeDesvincularTipoSegmentacao));

            OpcoesStatus = new Lista<TipoStatusDocumentoAuxiliarOrdemServico>();
            OpcoesStatus.Adicionar(CarregadorStatusDavOs.ObterOpcoesAtivas(service));
            OpcoesStatus.Adicionar(StatusDocumentosAuxiliaresOrdensServicos.Todos);

            OpcoesTipoBuscaNumero = new Lista<TipoBuscaNumero>();
            // Especifico is added before Contem, so the number search offers these two kinds in
            // that order.
            OpcoesTipoBuscaNumero.Adicionar(new Especifico());
            OpcoesTipoBuscaNumero.Adicionar(new Contem());

            Ordenacoes = new Lista<Ordenacao>();
            Ordenacoes.Adicionar(ValueObjectService<Ordenacao, OrdenacaoValueObjectRepository>.ObterTodos());
            // The default sort is the one whose Codigo is 2.
            Ordenacoes.Posicionar(x => x.Codigo == 2);

            // The status combo starts hidden; later origin selections toggle it through the
            // subscription.
            ExibirOpcoesStatus = Visibility.Collapsed;
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        public TipoSegmentacaoDto TipoSegmentacao
        {
            get { return GetProperty(() => TipoSegmentacao); }
            set { SetProperty(() => TipoSegmentacao, value); }
        }

        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        public Lista<TipoStatusDocumentoAuxiliarOrdemServico> OpcoesStatus
        {
            get { return GetProperty(() => OpcoesStatus); }
            set { SetProperty(() => OpcoesStatus, value); }
        }

        public Visibility ExibirOpcoesStatus
        {
            get { return GetProperty(() => ExibirOpcoesStatus); }
            set { SetProperty(() => ExibirOpcoesStatus, value); }
        }

        public Lista<Ordenacao> Ordenacoes
        {
            get { return GetProperty(() => Ordenacoes); }
            set { SetProperty(() => Ordenacoes, value); }
        }

        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }
        public Lista<TipoBuscaNumero> OpcoesTipoBuscaNumero { get; set; }
        public Lista<CodigoDescricao> OpcoesOrigem { get; set; }
        public ICommand DesvincularPessoaCommand { get; set; }
        public ICommand DesvincularTipoSegmentacaoCommand { get; set; }

        private bool PodeDesvincularPessoa() => HelperObject.IsExactlyObject<PessoaDto>(Pessoa);

        private void DesvincularPessoa() => Pessoa = new PessoaDtoNull();

        private bool PodeDesvincularTipoSegmentacao() => HelperObject.IsExactlyObject<TipoSegmentacaoDto>(TipoSegmentacao);

        private void DesvincularTipoSegmentacao() => TipoSegmentacao = new TipoSegmentacaoDtoNull();

        /// <summary>
        /// Reads ItemSelecionado of every combo, so each must have a selection; null person and
        /// segmentation become null objects and null Numero or Serie become empty strings, so the
        /// DTO never carries null for them.
        /// </summary>
        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            var p = new PesquisaAvancadaMovimentacaoDto
            {
                PessoaDto = Pessoa ?? new PessoaDtoNull(),
                TipoSegmentacao = TipoSegmentacao ?? new TipoSegmentacaoDtoNull(),
                Numero = Numero ?? string.Empty,
                Serie = Serie ?? string.Empty,
                Origem = new CodigoDescricaoDto
                {
                    Codigo = OpcoesOrigem.ItemSelecionado.Codigo,
                    Descricao = OpcoesOrigem.ItemSelecionado.Descricao
                },
                Situacao = new CodigoDescricaoDto
                {
                    Codigo = OpcoesSituacao.ItemSelecionado.Codigo,
                    Descricao = OpcoesSituacao.ItemSelecionado.Descricao
                },
                StatusDavOs = new CodigoDescricaoDto
                {
                    Codigo = OpcoesStatus.ItemSelecionado.Codigo,
                    Descricao = OpcoesStatus.ItemSelecionado.Descricao
                },
                TipoBuscaNumero = new CodigoDescricaoDto
                {
                    Codigo = OpcoesTipoBuscaNumero.ItemSelecionado.Codigo,
                    Descricao = OpcoesTipoBuscaNumero.ItemSelecionado.Descricao
                },
                DataFinal = DataFinal,
                DataInicial = DataInicial,
                Ordenacao = OrdenacaoProjection.ProjectedAsDto(Ordenacoes.ItemSelecionado),
                FiltrarPorVendedor = !DadosSistema.PodeVisualizarTodasMovimentacoes
            };

            return new PesquisaDto
            {
                Informacao = p,
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Virtual so derived filters can supply another selection; each read builds a new
        /// parameter whose callback only assigns Pessoa.
        /// </summary>
        public virtual SelecaoCommandParameter<PessoaDto> PessoaCommandParameter =>
            new SelecaoCommandParameter<PessoaDto>("PessoaListaView",
                                                   new Action<PessoaDto>(p => Pessoa = p),
                                                   true);

        /// <summary>
        /// Same pattern for the segmentation type, opening TipoSegmentacaoListaView and assigning
        /// TipoSegmentacao on selection.
        /// </summary>
        public virtual SelecaoCommandParameter<TipoSegmentacaoDto> TipoSegmentacaoCommandParameter =>
            new SelecaoCommandParameter<TipoSegmentacaoDto>("TipoSegmentacaoListaView",
                                                            new Action<TipoSegmentacaoDto>(p => TipoSegmentacao = p),
                                                            true);

        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes =>
            new List<SituacaoMovimentacao>
            {
                new Aguardando(),
                new Atrasado(),
                new Autorizado(),
                new Cancelado(),
                new Concluido(),
                new Contingencia(),
                new Denegado(),
                new Entregue(),
                new Rejeitado(),
                new Inutilizado(),
                new Transmitido(),
                new Todos()
            };

        /// <summary>
        /// Ends the origin subscription before disposing the combos it watches, then disposes the
        /// base last; the null checks allow a partly built instance.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            OpcoesStatus?.Dispose();
            OpcoesSituacao?.Dispose();
            OpcoesOrigem?.Dispose();
            OpcoesTipoBuscaNumero?.Dispose();
            Ordenacoes?.Dispose();
            base.Dispose();
        }
    }
}
