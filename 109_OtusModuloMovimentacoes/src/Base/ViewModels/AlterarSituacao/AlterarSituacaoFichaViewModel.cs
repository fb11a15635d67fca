/*
 * Saves a manual status change of a movement. It first asks the user to confirm, then converts the
 * form into a MovimentacaoDto and sends it to one of two remote module services, picked by the
 * movement type. The DTO returned by the chosen service is the result of the save.
 */
using System.Threading.Tasks;
using System.Windows;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.AlterarSituacao
{
    public class AlterarSituacaoFichaViewModel : FichaBasePersistir<MovimentacaoDto, AlterarSituacaoViewModel>
    {
        #region "LOCAIS"

        /// <summary>
        /// Channel used to reach the remote entry and exit module services; it is supplied through
        /// the constructor.
        /// </summary>
        private readonly IWService _service;

        #endregion

        #region "CONTRUTORES"

        public AlterarSituacaoFichaViewModel(IWService service)
                    : base(string.Empty)
        {
            _service = service;
        }

        #endregion

        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
        {
            // The prompt warns that a manual status change moves neither money nor stock, because
            // only the status and history are changed.
            var opcao = DialogoFactory.MostrarDialogoSimNao("Atenção! A alteração manual de status não realiza movimentações financeiras nem de estoque. Deseja continuar?",
                                                            false, 0, HorizontalAlignment.Center);
            // Any answer other than Yes returns DtoAtualizado as it is, and no service is called.
            if (opcao != MessageBoxResult.Yes)
                return DtoAtualizado;

            var movimentacaoDto = formulario.ToDto<MovimentacaoDto>();

            // OrdemServico movements go to the entry module service, and every other type goes to
            // the exit module service.
            return movimentacaoDto.Tipo == TipoMovimentacao.OrdemServico
                ? await _service.Canal((IMovimentacaoEntradaModuleService service) => service.AlterarSituacao(movimentacaoDto))
                : await _service.Canal((IMovimentacaoSaidaModuleService service) => service.AlterarSituacao(movimentacaoDto));
        }
    }
}
