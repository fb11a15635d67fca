/*
 * Fixed two-item list, Producao then Teste, whose selection is set from an incoming DTO and later
 * written back into it. A null-object DTO puts the list on its first item. Any other DTO is
 * matched by Codigo. AtualizarDto is the reverse step: it copies the chosen item's code and
 * description into the DTO.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.FinalidadesArquivo
{
    public sealed class FinalidadeArquivoComboBoxViewModel :
        Lista<FinalidadeArquivoRemessaRetorno>
    {
        public FinalidadeArquivoComboBoxViewModel(FinalidadeArquivoRemessaRetornoDto dto)
        {
            Adicionar(new Producao());
            Adicionar(new Teste());
            // A FinalidadeArquivoRemessaRetornoDtoNull carries no code to match, so the first
            // item, Producao, is selected instead.
            if (dto.Is<FinalidadeArquivoRemessaRetornoDtoNull>())
            {
                PosicionarNoPrimeiro();

                return;
            }
            Posicionar(x => x.Codigo == dto.Codigo);
        }
        public void AtualizarDto(ref FinalidadeArquivoRemessaRetornoDto dto)
        {
            // The Null subtype shows that the DTO is a reference type, so x points at the caller's
            // object and the assignments below change it; a null DTO is left as it is.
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
