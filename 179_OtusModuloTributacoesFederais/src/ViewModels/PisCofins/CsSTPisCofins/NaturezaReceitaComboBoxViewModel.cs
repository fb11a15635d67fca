/*
 * Fills a revenue nature list and positions it on the given item by code, or on the first item
 * when none is given.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    public class NaturezaReceitaComboBoxViewModel : Lista<NaturezaReceitaDto>
    {
        public NaturezaReceitaComboBoxViewModel(IEnumerable<NaturezaReceitaDto> naturezasReceitaDto, NaturezaReceitaDto naturezaReceitaDto)
        {
            Adicionar(naturezasReceitaDto);

            // Both a null reference and a NaturezaReceitaDtoNull instance count as no selection,
            // so the list is placed on its first entry.
            if (naturezaReceitaDto.IsNull() || naturezaReceitaDto.Is<NaturezaReceitaDtoNull>())
            {
                PosicionarNoPrimeiro();
                return;
            }

            Posicionar(x => x.Codigo.Equals(naturezaReceitaDto.Codigo));
        }
    }
}
