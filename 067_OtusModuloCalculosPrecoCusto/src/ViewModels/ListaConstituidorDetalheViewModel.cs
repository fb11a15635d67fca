/*
 * Checklist of every constituent in Constituidores.Lista, with one ConstituidorDetalheViewModel
 * per item. Atualizar ticks items against saved DTOs and listens to each item, so every selection
 * change recomputes Dtos and is raised again as the list's own AtualizouEvent. ListaDtos turns the
 * selection into new DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.CalculosPrecoCusto;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class ListaConstituidorDetalheViewModel : ListaDetalheBase<IConstituidor, ConstituidorDetalheViewModel>
    {
        public event EventHandler<ConstituidorDetalheViewModel> AtualizouEvent;

        public ListaConstituidorDetalheViewModel()
            : base(Constituidores.Lista)
        {
            ProjectedAsViewModel();
        }

        public void Atualizar(IEnumerable<ConstituidorDto> constituidoresDto)
        {
            var dtos = constituidoresDto.ToListEmptyWhenNull();
            foreach (var itenViewModel in Itens)
            {
                // The handler is attached before the item's Atualizar runs, so changes made by
                // that call already refresh Dtos. Example: items 1, 2 and 3 start ticked and the
                // DTOs hold code 2, so items 1 and 3 untick and Dtos ends holding item 2 alone.
                itenViewModel.AtualizouEvent += ConstituidorDetalheViewModelOnAtualizouEvent;
                itenViewModel.Atualizar(dtos);
            }
        }

        private void ConstituidorDetalheViewModelOnAtualizouEvent(object sender, ConstituidorDetalheViewModel constituidorDetalheViewModel)
        {
            Dtos = Itens.Where(x => x.Selecionado).Select(x => x.Constituidor);
            OnAtualizouEvent(constituidorDetalheViewModel);
        }

        public IEnumerable<ConstituidorDto> ListaDtos
        {
            get { return Dtos.Select(a => new ConstituidorDto { Codigo = a.Codigo, Descricao = a.Descricao, Valor = a.Valor }); }
        }

        protected virtual void OnAtualizouEvent(ConstituidorDetalheViewModel constituidorDetalheViewModel)
        {
            AtualizouEvent?.Invoke(this, constituidorDetalheViewModel);
        }

        #region IDisposable

        /// <summary>
        /// Each item is detached from the handler before it is disposed, then the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            foreach (var item in Itens)
            {
                item.AtualizouEvent -= ConstituidorDetalheViewModelOnAtualizouEvent;
                item.Dispose();
            }
            base.Dispose();
        }

        #endregion
    }
}
