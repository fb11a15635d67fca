/*
 * Field whose choices are entity DTOs held in a Lista<TDto>. The constructor loads the items and
 * positions the list on the first one. ObterDto turns the selected item's Id into the Referencia
 * of a CampoReferenciaDto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoEntityLista<TDto> : CampoViewModel
        where TDto : EntityBaseDto
    {
        protected CampoEntityLista(int codigo, string descricao, IEnumerable<TDto> itens) : base(codigo, descricao)
        {
            Lista = new Lista<TDto>();
            Lista.Adicionar(itens);
            Lista.PosicionarNoPrimeiro();
        }

        public Lista<TDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override CampoDto ObterDto()
        {
            // With no list or no selected item, the DTO carries only the field code and Referencia
            // is left unset. ItemSelecionado is read only after PossuiItemSelecionado confirms
            // there is one.
            if (Lista == null || !Lista.PossuiItemSelecionado)
            {
                return new CampoReferenciaDto { Campo = (OpcaoCampoAlteracaoRapida)Codigo };
            }
            else
            {
                return new CampoReferenciaDto
                {
                    Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                    Referencia = HelperString.ToStringEmptyWhenNull(Lista.ItemSelecionado.Id)
                };
            }
        }
    }
}
