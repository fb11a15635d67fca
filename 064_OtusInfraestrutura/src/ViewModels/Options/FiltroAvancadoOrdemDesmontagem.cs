/*
 * Holds the filter state for an order search and builds a paged PesquisaDto that carries a
 * PesquisaAvancadaOrdemProducaoDto. The constructor sets a default date range and fills the
 * situation list and the number match option list. ObterObjetoPesquisa then reads the three text
 * fields, both dates and the selected item of each list. Dispose releases both lists before the
 * base.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoOrdemDesmontagem : FiltroAvancadoBase
    {
        protected FiltroAvancadoOrdemDesmontagem(IWService service)
            : base(service)
        {
            // The range keeps the time of day instead of whole days. At 14:30 it runs from 14:30
            // yesterday to 14:30 now.
            DataInicial = DateTime.Now.AddDays(-1);
            DataFinal = DateTime.Now;

            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoPrimeiro();

            // Numero can be matched in two ways, Especifico then Contem. The chosen option travels
            // in the query as TipoBuscaNumero.
            OpcoesTipoBuscaNumero = new Lista<TipoBuscaNumero>();
            OpcoesTipoBuscaNumero.Adicionar(new Especifico());
            OpcoesTipoBuscaNumero.Adicionar(new Contem());
        }

        /// <summary>
        /// Null text fields become empty strings, so the DTO never carries null for Numero, Produto
        /// or DescricaoOrdem. Both lists need a selected item, because ItemSelecionado is read
        /// without a null check.
        /// </summary>
        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            return new PesquisaDto()
            {
                Informacao = new PesquisaAvancadaOrdemProducaoDto
                {
                    Numero = Numero ?? string.Empty,
                    Situacao = new CodigoDescricaoDto()
                    {
                        Codigo = OpcoesSituacao.ItemSelecionado.Codigo,
                        Descricao = OpcoesSituacao.ItemSelecionado.Descricao
                    },
                    DataFinal = DataFinal,
                    DataInicial = DataInicial,
                    Produto = Produto ?? string.Empty,
                    DescricaoOrdem = DescricaoOrdem ?? string.Empty,
                    TipoBuscaNumero = new CodigoDescricaoDto()
                    {
                        Codigo = OpcoesTipoBuscaNumero.ItemSelecionado.Codigo,
                        Descricao = OpcoesTipoBuscaNumero.ItemSelecionado.Descricao
                    }
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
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

        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Produto
        {
            get { return GetProperty(() => Produto); }
            set { SetProperty(() => Produto, value); }
        }

        public string DescricaoOrdem
        {
            get { return GetProperty(() => DescricaoOrdem); }
            set { SetProperty(() => DescricaoOrdem, value); }
        }

        /// <summary>
        /// This is a plain auto-property, not stored through GetProperty/SetProperty, and any
        /// caller can replace it.
        /// </summary>
        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }

        /// <summary>
        /// Every read builds a new list of new instances, so two reads never share objects.
        /// </summary>
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
        {
            get
            {
                return new List<SituacaoMovimentacao>
                {
                    new Todos(),
                    new Aguardando(),
                    new Iniciado(),
                    new Inutilizado(),
                    new Concluido()
                };
            }
        }

        public Lista<TipoBuscaNumero> OpcoesTipoBuscaNumero { get; set; }

        /// <summary>
        /// The null-conditional calls cover a list that was set to null through its public setter.
        /// base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            OpcoesSituacao?.Dispose();
            OpcoesTipoBuscaNumero?.Dispose();
           
            base.Dispose();
        }
    }
}
