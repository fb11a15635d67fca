/*
 * Search for unpaged lists: each result from an OpcaoSemPaginacao option replaces the whole
 * content of the item list.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Infraestrutura.ViewModels
{
    public class PesquisaSemPaginacao : Pesquisa
    {
        #region Atributos

        private readonly IItens _itens;

        #endregion

        #region Construtores

        public PesquisaSemPaginacao(IItens itens)
        {
            _itens = itens;
        }

        public override void AdicionarOpcao(OpcaoBase opcaoPesquisa)
        {
            base.AdicionarOpcao(opcaoPesquisa);

            var paginacao = opcaoPesquisa as OpcaoSemPaginacao;

            if (paginacao == null) return;            
            paginacao.ResultadoEvent += ItemOnResultadoEvent;
        }

        #endregion

        /// <summary>
        /// The list is emptied, refilled with the result cast to IEnumerable&lt;object&gt;, and
        /// positioned on its first record.
        /// </summary>
        private void ItemOnResultadoEvent(object sender, object resultado)
        {
            _itens.Limpar();
            _itens.Adicionar(resultado as System.Collections.Generic.IEnumerable<object>);
            _itens.PosicionarPrimeiroRegistro();
        }

        public override void Dispose()
        {
            // Handlers are detached before base.Dispose clears the options.
            foreach (var opcao in Opcoes.OfType<OpcaoSemPaginacao>())
                opcao.ResultadoEvent -= ItemOnResultadoEvent;
            base.Dispose();
        }
    }
}
