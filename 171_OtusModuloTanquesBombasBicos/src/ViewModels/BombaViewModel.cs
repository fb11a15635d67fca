/*
 * Combines the BombaDto list and its detail form into one view model that saves into a parent
 * TanqueDto.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.TanquesBombasBicos.Events;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BombaViewModel : ViewModelDetalheBase<BombaDto, BombaListaManutencaoDetalhe, BombaFichaManutencaoDetalhe>
    {
        public BombaViewModel(List<BombaDto> dto) : base(dto)
        {            
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The target is the parent TanqueDto, not a BombaDto: its Bombas receives the list
            // view model's Dto, and a null or non-TanqueDto target is ignored.
            var destino = dto as TanqueDto;

            if(destino.IsNull())            
                return;
            
            destino.Bombas = ListaDetalheManutencaoViewModel.Dto;
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();
                // Base pendencies come first, followed by those of the open detail form when one
                // exists, so errors inside the selected item also show at this level.
                pendencias.AddRange(base.Pendencies);

                if (FichaDetalheViewModel.IsNotNull())
                    pendencias.AddRange(FichaDetalheViewModel.Pendencies);

                return pendencias.ToArray();
            }

        }
    }
}
