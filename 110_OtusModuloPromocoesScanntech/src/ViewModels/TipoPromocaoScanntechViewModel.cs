/*
 * Base for each promotion-type view model. It holds a description and a DTO write-back hook that
 * does nothing unless a subtype overrides it.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public abstract class TipoPromocaoScanntechViewModel : ViewModelValidationBase
    {
        protected TipoPromocaoScanntechViewModel(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; set; }

        public virtual void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
        }
    }
}
