/*
 * Drives the screen that cancels a document by substitution: it builds the form from an incoming
 * navigation parameter, sends the filled request to a remote service and hands the service's
 * answer back on return navigation. OnParametroInformado has to run first, because GravarCommand
 * stays disabled until Formulario exists and reports itself valid. Gravar copies the form's values
 * into Dto, calls CancelarDocumentoPorSubstituicao through the injected service and keeps the
 * result in _dtoAtualizado. OnParametroRetornado then publishes that result, so a return that
 * happens before a save completes publishes null.
 */
#region

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Converters;
using MelriRa.Infrastructure.Crosscutting.Logs.ZenrizoLog.Log;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ContratosNegocios.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.CancelamentosSubstituicao
{
    public class CancelamentoSubstituicaoFichaViewModel
        : FichaBase<CancelamentoPorSubstituicaoDto, CancelamentoSubstituicaoViewModel>
    {
        private readonly IWService _service;
        /// <summary>
        /// Result of the last completed Gravar; null until then, and read only by
        /// OnParametroRetornado.
        /// </summary>
        private MovimentacaoDto _dtoAtualizado;

        public CancelamentoSubstituicaoFichaViewModel(
            // ReSharper disable once SuggestBaseTypeForParameter
            IWService service)
            : base(string.Empty)
        {
            _service = service;
            GravarCommand = new AsyncCommand(Gravar, PodeGravar, false);
        }

        /// <summary>
        /// Formulario is null-checked first so the command can be queried before
        /// OnParametroInformado has built the form.
        /// </summary>
        private bool PodeGravar()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private async Task Gravar()
        {
            // Pulls the current justification and substitute key into Dto before sending; the cast
            // throws InvalidCastException if AtualizarDto returns another type.
            var dto = (CancelamentoPorSubstituicaoDto) Formulario.AtualizarDto(Dto);
            _dtoAtualizado = await
                _service.InvocarRetorno<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(
                    service => service.CancelarDocumentoPorSubstituicao(dto));
        }

        public virtual void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            // The key is typeof(MovimentacaoDto).Name, that is "MovimentacaoDto", the same key
            // OnParametroInformado reads on the way in.
            navigationContext.Parameters.Add(typeof (MovimentacaoDto).Name, _dtoAtualizado);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // Builds the form only while none exists, so navigating here again keeps the form
                // already being edited.
                if (!Formulario.IsNull())
                {
                    return;
                }
                // The as cast yields null when the parameter holds a value of an unrelated type.
                var movimentacaoDto = navigationParameters["MovimentacaoDto"] as MovimentacaoBaseDto;
                var dto = new CancelamentoPorSubstituicaoDto
                {
                    MovimentacaoCancelar = movimentacaoDto
                };
                Formulario = new CancelamentoSubstituicaoViewModel(dto).CriarFormulario();
            }
            catch (Exception ex)
            {
                // Any failure while building the form is shown to the user and the view is closed.
                ex.ShowLastException("");
                FecharView();
            }
        }

        public override void Dispose()
        {
            // Detaches the return handler and drops the command before base cleanup runs.
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;
            base.Dispose();
        }

        #region Propriedades

        public ICommand GravarCommand { get; set; }

        #endregion
    }
}
