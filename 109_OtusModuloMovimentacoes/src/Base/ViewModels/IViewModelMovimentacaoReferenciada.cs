/*
 * Contract for receiving a referenced movement's DTO so its information can be copied into the
 * implementer.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public interface IViewModelMovimentacaoReferenciada
    {
        void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto);
    }
}
