/*
 * Fixed two-item list, Aceite then NaoAceite, whose selection is set from an incoming DTO and
 * written back into it later. A null-object DTO selects the first item. Any other DTO is matched
 * by Codigo. AtualizarDto copies the chosen item's code and description into the DTO.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.IdentificacoesAceite
{
    public sealed class IdentificacaoAceiteComboBoxViewModel :
        Lista<IdentificacaoAceiteNaoAceite>
    {
        public IdentificacaoAceiteComboBoxViewModel(IdentificacaoAceiteNaoAceiteDto dto)
        {
            Adicionar(new Aceite());
            Adicionar(new NaoAceite());
            // An IdentificacaoAceiteNaoAceiteDtoNull has no code to match, so Aceite, the first
            // item added, becomes the selection.
            if (dto.Is<IdentificacaoAceiteNaoAceiteDtoNull>())
            {
                PosicionarNoPrimeiro();

                return;
            }
            Posicionar(x => x.Codigo == dto.Codigo);
        }
        public void AtualizarDto(ref IdentificacaoAceiteNaoAceiteDto dto)
        {
            // x refers to the caller's object, so setting its fields updates the DTO that was
            // passed in; a null DTO is skipped.
            var x = dto;
            if (x.IsNull())
            {
                return;
            }
            x.Codigo = ItemSelecionado.Codigo;
            x.Descricao = ItemSelecionado.Descricao;
        }
    }
}
