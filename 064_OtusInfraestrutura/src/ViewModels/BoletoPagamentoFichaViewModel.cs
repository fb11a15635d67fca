/*
 * A record view for a payment slip whose close first turns off the confirmation on close, then
 * runs the base close.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels
{
    public class BoletoPagamentoFichaViewModel : FichaBaseCallBack<PagamentoDto,BoletoPagamentoViewModel>
    {
        public override void FecharView()
        {
            DisableConfirmOnClose();
            base.FecharView();
        }
    }
}
