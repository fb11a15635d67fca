/*
 * Wraps an InventarioDto for display, copying its items into an observable collection and exposing
 * two enum-backed selection lists. ProjectedAsViewModel builds both lists, sets their initial
 * positions and subscribes to changes in the chosen ordering. Each new ordering replaces Itens
 * with a freshly sorted collection, so bindings receive a new instance rather than reordered
 * contents.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosInventario.ViewModels
{
    public class ItensGeradorInventarioViewModel : ViewModelDtoBase<InventarioDto>
    {
        public ItensGeradorInventarioViewModel(InventarioDto resultado)
            : base(resultado)
        {
            // The collection is built from a copy of the DTO's item sequence, so later additions
            // to resultado.Itens do not appear here.
            Itens = new ObservableCollection<InventarioItemDto>(resultado.Itens);
        }

        public ObservableCollection<InventarioItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public Lista<KeyValuePair<string, ClassificacaoFiscal>> ClassificacoesFiscais
        {
            get { return GetProperty(() => ClassificacoesFiscais); }
            set { SetProperty(() => ClassificacoesFiscais, value); }
        }

        public Lista<KeyValuePair<string, Ordenacao>> Ordenacoes
        {
            get { return GetProperty(() => Ordenacoes); }
            set { SetProperty(() => Ordenacoes, value); }
        }

        public override void ProjectedAsViewModel()
        {
            ClassificacoesFiscais = new Lista<KeyValuePair<string, ClassificacaoFiscal>>();
            ClassificacoesFiscais.Adicionar(HelperEnum.ObterParDeValores<ClassificacaoFiscal>());
            // Positions on the entry whose underlying enum value is 0.
            ClassificacoesFiscais.Posicionar(a => (int)a.Value == 0);

            Ordenacoes = new Lista<KeyValuePair<string, Ordenacao>>();
            Ordenacoes.Adicionar(HelperEnum.ObterParDeValores<Ordenacao>());
            // Positions on the entry whose underlying enum value is 3.
            Ordenacoes.Posicionar(a => (int)a.Value == 3);
            // Subscribed only after positioning, so the initial positioning cannot reach this
            // handler.
            Ordenacoes.AlterouItemSelecionadoEvent += OrdenacoesOnAlterouItemSelecionadoEvent;
        }

        private void OrdenacoesOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, Ordenacao> keyValuePair)
        {
            // Every case sorts ascending with a stable OrderBy; an Ordenacao value not listed here
            // leaves Itens untouched.
            switch (keyValuePair.Value)
            {
                case Ordenacao.CodigoInterno:
                    // Sorts by the value ToInt yields rather than by the code's string form.
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.CodigoInterno.ToInt()));
                    break;
                case Ordenacao.NCM:
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.CodigoNCM));
                    break;
                case Ordenacao.CodigoBarras:
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.CodigoBarras));
                    break;
                case Ordenacao.Produto:
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.Descricao));
                    break;
                case Ordenacao.Quantidade:
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.Quantidade));
                    break;
                case Ordenacao.Total:
                    Itens = new ObservableCollection<InventarioItemDto>(Itens.OrderBy(a => a.Total));
                    break;
            }
        }
    }
}
