/*
 * Binds the point-of-sale number of the POS terminal configuration to an integer field and writes
 * it back into the client configuration. ProjectedAsViewModel loads the stored number into the
 * field. AtualizarDto hands a configuration built from the field to SetarTerminalPos, and does
 * nothing when the target is not a ConfiguracaoDto.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class TerminalPosViewModel : ViewModelDtoBase<ConfiguracaoTerminalPos>
    {
        public InteiroViewModel NumeroPdv
        {
            get { return GetProperty(() => NumeroPdv); }
            set { SetProperty(() => NumeroPdv, value); }
        }

        public TerminalPosViewModel(ConfiguracaoTerminalPos terminalPos) : base(terminalPos)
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
            (dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto)?.ConfiguracaoClient.SetarTerminalPos(RetornarTerminalPos());
        }

        private ConfiguracaoTerminalPos RetornarTerminalPos()
        {
            // A field value of 0 means unset and yields null, while 7 yields a configuration with
            // number 7.
            if (NumeroPdv.Valor == 0)
                return null;

            return ConfiguracaoTerminalPos.Criar()
                                          .ComNumeroPdv(NumeroPdv.Valor);
        }
    }
}
