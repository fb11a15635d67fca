/*
 * Fixes the list's item type to EntityBaseDto, so subclasses can pass any sequence of that DTO or
 * a derived type as the choices.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoEntityComboBox : CampoEntityLista<EntityBaseDto>
    {
        protected CampoEntityComboBox(int codigo, string descricao, IEnumerable<EntityBaseDto> itens)
            : base(codigo, descricao, itens)
        {
        }
    }
}
