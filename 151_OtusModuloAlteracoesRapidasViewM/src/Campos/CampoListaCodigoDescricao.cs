/*
 * Field whose choices are code/description pairs held in a Lista<CodigoDescricaoDto>, loaded and
 * positioned on the first item at construction. ObterDto copies the selected pair into a
 * CampoCodigoDescricaoDto. Several concrete fields differ from it only in their enum value and the
 * items they pass.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoListaCodigoDescricao : CampoViewModel
    {
        public CampoListaCodigoDescricao(int codigo, string descricao, IEnumerable<CodigoDescricaoDto> itens) : base(codigo, descricao)
        {
            Lista = new Lista<CodigoDescricaoDto>();
            Lista.Adicionar(itens);
            Lista.PosicionarNoPrimeiro();
        }

        public Lista<CodigoDescricaoDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override CampoDto ObterDto()
        {
            // Without a list or a selected item, only the field code is set, and Codigo and
            // Descricao keep the DTO's defaults.
            if (Lista == null || !Lista.PossuiItemSelecionado)
            {
                return new CampoCodigoDescricaoDto { Campo = (OpcaoCampoAlteracaoRapida)Codigo };
            }
            else
            {
                return new CampoCodigoDescricaoDto
                {
                    Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                    Codigo = Lista.ItemSelecionado.Codigo,
                    Descricao = Lista.ItemSelecionado.Descricao
                };
            }
        }
    }
}
