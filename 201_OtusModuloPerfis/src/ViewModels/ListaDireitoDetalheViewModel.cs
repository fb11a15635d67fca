/*
 * Holds the DireitoDetalheViewModel items that the base class builds from a DireitoDto set, and
 * keeps Dtos limited to the DTOs of selected items. Atualizar matches each item against a new DTO
 * set and subscribes to its AtualizouEvent. After that, any selection change rebuilds Dtos and is
 * re-raised to this list's listeners, together with the changed item.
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
    public class ListaDireitoDetalheViewModel : ListaDetalheBase<DireitoDto, DireitoDetalheViewModel>
    {
        public event EventHandler<DireitoDetalheViewModel> AtualizouEvent;

        public ListaDireitoDetalheViewModel(IEnumerable<DireitoDto> dto)
            : base(dto)
        {
            ProjectedAsViewModel();
        }

        public void Atualizar(IEnumerable<DireitoDto> direitosDto)
        {
            var list = direitosDto.ToListEmptyWhenNull();

            foreach (var item in Itens)
            {
                item.Atualizar(list);
                item.AtualizouEvent += DireitoDetalheViewModelOnAtualizouEvent;
            }

            AtualizarDto();
        }

        private void AtualizarDto()
        {
            // Example: with items of Codigo 1, 2 and 3 where only 2 is selected, Dtos yields the
            // single DTO with Codigo 2.
            Dtos = Itens.Where(x => x.Selecionado).Select(x => x.Dto);
        }

        private void DireitoDetalheViewModelOnAtualizouEvent(object sender, DireitoDetalheViewModel direitoDetalheViewModel)
        {
            // Dtos is rebuilt before listeners run, so they read the new selection.
            AtualizarDto();
            OnAtualizouEvent(direitoDetalheViewModel);
        }

        protected virtual void OnAtualizouEvent(DireitoDetalheViewModel direitoDetalheViewModel)
        {
            if (AtualizouEvent != null)
                AtualizouEvent(this, direitoDetalheViewModel);
        }

        public override void Dispose()
        {
            foreach (var item in Itens)
            {
                item.AtualizouEvent -= DireitoDetalheViewModelOnAtualizouEvent;
                item.Dispose();
            }

            base.Dispose();
        }
    }
}
