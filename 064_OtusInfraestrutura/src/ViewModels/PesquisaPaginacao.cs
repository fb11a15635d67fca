/*
 * Search base for paged result lists. Each paging option writes its pages into the shared item
 * list, and when that list signals the end of a page, the current option is asked for that page.
 * The item list is used only if it implements IItensPaginacao; otherwise no end-of-page
 * subscription is made.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contratos.Interfaces.Base;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Infraestrutura.ViewModels
{
    public class PesquisaPaginacao : Pesquisa
    {
        #region Atributos

        protected readonly IItensPaginacao _itens;


        #endregion

        #region Construtores

        public PesquisaPaginacao(IItens itens)
        {
            // The as cast leaves _itens null when the list is not a paging list.
            _itens = itens as IItensPaginacao;

            if (_itens != null)
            {
                _itens.FinalPaginaEvent += ItensOnFinalPaginaEvent;
            }
        }        

        #endregion

        protected virtual void ItensOnFinalPaginaEvent(object sender, short pagina)
        {
            Executar(pagina);
        }

        /// <summary>
        /// Only OpcaoPaginacao options get the list's page size and have their results appended;
        /// other options are just added.
        /// </summary>
        public override void AdicionarOpcao(OpcaoBase opcaoPesquisa)
        {
            base.AdicionarOpcao(opcaoPesquisa);
            var paginacao = opcaoPesquisa as OpcaoPaginacao;

            if (paginacao == null) return;

            paginacao.SetarRegistrosPorPagina(_itens.RegistrosPorPagina);
            paginacao.ResultadoEvent += ItemOnResultadoEvent;
        }

        /// <summary>
        /// Changes the page size of the paging options in Opcoes only.
        /// </summary>
        public void SetarRegistrosPorPagina(short registrosPorPagina)
        {
            foreach (var opcao in Opcoes.OfType<OpcaoPaginacao>())
            {
                opcao.SetarRegistrosPorPagina(registrosPorPagina);
            }
        }

        /// <summary>
        /// Each result is cast to IPaginaDto and appended to the list.
        /// </summary>
        protected void ItemOnResultadoEvent(object sender, object PaginaBaseDto)
        {
            _itens.Adicionar(PaginaBaseDto as IPaginaDto);
        }

        #region Commands

        public void Executar(short pagina)
        {
            Contexto.PesquisarCommand.Execute(pagina);
        }

        #endregion

        #region Eventos

        public event EventHandler<IPaginaDto> ResultadoEvent;

        protected void OnResultadoEvent(IPaginaDto e)
        {
            var handler = ResultadoEvent;
            handler?.Invoke(this, e);
        }
        #endregion

        public override void Dispose()
        {
            // Handlers are detached while Opcoes is still populated, because base.Dispose clears
            // the collection.
            foreach (var opcao in Opcoes)
                opcao.ResultadoEvent -= ItemOnResultadoEvent;

            if (_itens != null)
                _itens.FinalPaginaEvent -= ItensOnFinalPaginaEvent;

            base.Dispose();
        }
    }
}
