/*
 * Holds the RestricaoDetalheViewModel items that the base class builds from a RestricaoDto set,
 * and exposes their DTOs as Dtos. Atualizar passes a new restriction set to every item and
 * subscribes to each item's AtualizouEvent. When an item reports a change, Dtos is rebuilt and
 * this list raises its own AtualizouEvent with empty arguments.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.Perfis.ViewModels
{
    public class ListaRestricaoDetalheViewModel : ListaDetalheBase<RestricaoDto, RestricaoDetalheViewModel>
    {
        public event EventHandler AtualizouEvent;

        public ListaRestricaoDetalheViewModel(IEnumerable<RestricaoDto> dto)
            : base(dto)
        {
            ProjectedAsViewModel();
        }

        public void Atualizar(IEnumerable<RestricaoDto> restricoesDto)
        {
            var list = restricoesDto.ToListEmptyWhenNull();

            foreach (var item in Itens)
            {
                item.Atualizar(list);
                item.AtualizouEvent += RestricaoDetalheViewModelOnAtualizouEvent;
            }

            AtualizarDto();
        }

        private void AtualizarDto()
        {
            // Every restriction is kept here, selected or not. The selected rights are stored
            // inside each RestricaoDto by its item.
            Dtos = Itens.Select(a => a.RestricaoDto);
        }

        private void RestricaoDetalheViewModelOnAtualizouEvent(object sender, EventArgs evtArgs)
        {
            AtualizarDto();
            OnAtualizouEvent();
        }

        protected virtual void OnAtualizouEvent()
        {
            if (AtualizouEvent != null)
                AtualizouEvent(this, EventArgs.Empty);
        }

        public override void Dispose()
        {
            foreach (var item in Itens)
            {
                item.AtualizouEvent -= RestricaoDetalheViewModelOnAtualizouEvent;
                // The handler is removed before each item is disposed, so a disposed item no
                // longer calls into this list.
                item.Dispose();
            }

            base.Dispose();
        }
    }
}
