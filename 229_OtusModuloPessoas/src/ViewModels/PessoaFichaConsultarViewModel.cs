/*
 * Confirmation screen for a CNPJ lookup. AdicionarCommand captures the form's PessoaDto when the
 * form is valid and closes the view. When the navigation result is returned, a DTO is passed back
 * under the 'ConsultaCnpj' key only if one was captured.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Modulo.Pessoas.Exceptions;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class PessoaFichaConsultarViewModel : FichaBase<PessoaDto, ConsultaCnpjViewModel>
    {
        private PessoaDto _parametro;

        public PessoaFichaConsultarViewModel()
            : base("Consulta: ")
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);

            ParametroRetornado += OnParametroRetornado;

            DisableConfirmOnClose();
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            if (!_parametro.IsNull())
            {
                // ToDto is called again here rather than reusing _parametro, so the returned DTO
                // reflects the form at return time.
                navigationContext.Parameters.Add("ConsultaCnpj", Formulario.ToDto<PessoaDto>());
            }
        }

        private void Adicionar()
        {
            // The view closes in finally whatever happens. A duplicate document shows a dialog and
            // nothing is passed back; any other exception is dropped without a message.
            try
            {
                if (Formulario.Valido)
                {
                    _parametro = Formulario.ToDto<PessoaDto>();
                }
            }
            catch (DocumentoJaCadastradoException)
            {
                DialogoFactory.MostrarDialogoConfirma("Documento já cadastrado em outro registro.",false, System.Windows.HorizontalAlignment.Center);
            }
            catch (Exception e)
            {
            }
            finally
            {
                this.FecharView();
            }
        }

        private bool PodeAdicionar()
        {
            return Formulario != null && Formulario.Valido;
        }
     
        public override void Dispose()
        {
            // Detaches the handler added in the constructor before the base disposal runs.
            ParametroRetornado -= OnParametroRetornado;
            base.Dispose();
        }

        public ICommand AdicionarCommand { get; set; }
    }
}
