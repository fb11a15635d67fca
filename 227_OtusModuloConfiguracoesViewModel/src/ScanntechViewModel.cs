/*
 * Binds the point-of-sale number of the Scanntech configuration to an integer field and writes it
 * back into the client configuration. ProjectedAsViewModel copies the stored number into the
 * field. AtualizarDto builds a new configuration from the field, with a number of zero standing
 * for no configuration at all.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ScanntechViewModel : ViewModelDtoBase<ConfiguracaoScanntech>
    {
        public InteiroViewModel NumeroPdv
        {
            get { return GetProperty(() => NumeroPdv); }
            set { SetProperty(() => NumeroPdv, value); }
        }

        public ScanntechViewModel(ConfiguracaoScanntech scanntech) : base(scanntech)
        {
            NumeroPdv = new InteiroViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto { Titulo = "Número PDV" });
        }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
                return;

            NumeroPdv.Valor = Dto?.NumeroPdv ?? default(int);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto)?.ConfiguracaoClient.SetarScanntech(RetornarScanntech());
        }

        private ConfiguracaoScanntech RetornarScanntech()
        {
            // Zero means unset: a field left at 0 yields null, while 12 yields a configuration
            // carrying 12.
            if (NumeroPdv.Valor == 0)
                return null;

            return ConfiguracaoScanntech.Criar()
                                        .ComNumeroPdv(NumeroPdv.Valor);
        }
    }
}
