/*
 * Builds the list of filter types for a combo box and turns whatever a filter returns into a list
 * of Retorno pairs (text and id). Every filter gets RetornouSelecao as its callback. Each call
 * replaces Filtros and then refreshes Descricao, the text the combo box shows.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroComboBoxViewModel : Lista<IFiltroViewModel>
    {
        public FiltroComboBoxViewModel(bool exibirFiltroMovimentacao = false, bool somenteProduto = false)
        {
            // Filtros must exist before any filter can call RetornouSelecao, because the callback
            // writes straight into it.
            Filtros = new Lista<Retorno>();
            Adicionar(new List<IFiltroViewModel>
            {
                new FiltroMarcaViewModel(RetornouSelecao),
                new FiltroSubGrupoViewModel(RetornouSelecao),
                new FiltroTributacaoEstadualViewModel(RetornouSelecao),
                new FiltroTributacaoMunicipalViewModel(RetornouSelecao),
                new FiltroTributacaoFederalViewModel(RetornouSelecao),
            });
            // The filter order is marca, sub grupo, the three tributações, then the optional
            // entrada and saída movimentações, and last either produto or produto/serviço.
            if (exibirFiltroMovimentacao)
            {
                Adicionar(new FiltroMovimentacaoEntradaViewModel(RetornouSelecao));
                Adicionar(new FiltroMovimentacaoSaidaViewModel(RetornouSelecao));
            }

            if (somenteProduto)
                Adicionar(new FiltroProdutoViewModel(RetornouSelecao));
            else
                Adicionar(new FiltroProdutoServicoViewModel(RetornouSelecao));
                
            // Runs last, after the filter list is complete.
            PosicionarNoPrimeiro();
        }

        public void RetornouSelecao(object resultado)
        {
            // A callback delivers either one EntityBaseDto or a sequence of them. Both casts are
            // tried, so whichever matches fills Filtros. If neither matches, Filtros stays empty.
            var registro = resultado as EntityBaseDto;
            Filtros.Limpar();

            if (registro.IsNotNull())
                Filtros.Adicionar(new Retorno(registro.ToText, registro.Id));

            var registrolista = resultado as IEnumerable<EntityBaseDto>;

            if (registrolista.IsNotNull())
                Filtros.Adicionar(registrolista.Select(x => new Retorno(x.ToText, x.Id)));

            // Limpar and Adicionar bypass the Filtros setter, so the change to Descricao has to be
            // raised by hand.
            RaisePropertyChanged(() => Descricao);
        }

        public Lista<Retorno> Filtros
        {
            get { return GetProperty(() => Filtros); }
            set { SetProperty(() => Filtros, value, () => RaisePropertyChanged(() => Descricao)); }
        }
        public void LimparFiltros()
        {
            Filtros.Limpar();
            Filtros.ItemSelecionado = new Retorno();
            RaisePropertyChanged(Descricao);
        }
        public string Descricao
        {
            get
            {
                // With 0 or 1 entries, this shows the selected entry's text, or an empty string
                // when it is null. With 3 marcas it shows "3 Marcas selecionados(as)", taking the
                // plural from the filter currently selected in this list.
                return Filtros.Numero <= 1 ? Filtros.ItemSelecionado.Descricao ?? string.Empty : $"{Filtros.Numero} {ItemSelecionado.DescricaoPlural} selecionados(as)";
            }
        }

    }

    public struct Retorno
    {
        public Retorno(string descricao, string referencia)
        {
            Descricao = descricao;
            Referencia = referencia;
        }

        public string Descricao { get; set; }

        public string Referencia { get; set; }

    }
}
