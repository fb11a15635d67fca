/*
 * Edits a person's optical information. Navigation supplies a PessoaDto under the key "Pessoa",
 * which sets the title and creates the form once. Gravar turns the form into a DTO, sends it
 * through the service channel's AtualizarAsync, keeps the returned DTO and closes the view. When
 * navigation returns, that stored DTO is handed back under the key "InformacaoOtica". Dispose
 * detaches the return handler.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Materiais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Principal;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Assistants;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.InformacoesOticas;
using Prism.AppModel;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class InformacaoOticaFichaViewModel : FichaBase<PessoaDto, InformacaoOticaViewModel>
    {
        /// <summary>
        /// Holds the person received through navigation; after a save, it holds the DTO returned by
        /// the service instead.
        /// </summary>
        private PessoaDto _pessoaDto;

        public ICommand GravarCommand { get; set; }

        public InformacaoOticaFichaViewModel() : base("Informações óticas: ")
        {
            this.ParametroRetornado += this.OnParametroRetornado;

            // The command is enabled only while a form exists and reports itself as valid.
            this.GravarCommand = new DelegateCommand(this.Gravar, this.PodeGravar);
        }

        private bool PodeGravar()
        {
            return this.Formulario.IsNotNull() && this.Formulario.Valido;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            this._pessoaDto = navigationParameters["Pessoa"] as PessoaDto;

            // A missing entry, or one that is not a PessoaDto, leaves the title and the form
            // untouched.
            if (this._pessoaDto.IsNull())
                return;

            this.Titulo = string.Format("Informações óticas: {0}", this._pessoaDto.Nome);

            // The form is created only once, so navigating here again keeps the edits already made
            // in it.
            if (this.Formulario.IsNull())
                this.CriarFormulario();

            this.DisableConfirmOnClose();
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            // This is the latest DTO, which is the service's result if Gravar has already
            // finished.
            navigationContext.Parameters.Add("InformacaoOtica", this._pessoaDto);
        }

        protected override void CriarFormulario()
        {
            // Gravar is passed to the form, so the form itself can trigger the save.
            this.Formulario = new InformacaoOticaFormulario(this._pessoaDto, this, Gravar);
        }

        /// <summary>
        /// The view closes only after the update call returns. The DTO stored at that moment is the
        /// one OnParametroRetornado hands back.
        /// </summary>
        public async void Gravar()
        {
            var pessoaDto = ((InformacaoOticaFormulario)this.Formulario).ToDto<PessoaDto>();

            this._pessoaDto = await DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(a =>
            {
                return a.AtualizarAsync(pessoaDto);
            });
            this.FecharView();
        }

        public override void Dispose()
        {
            // The handler is detached before the base class is disposed.
            this.ParametroRetornado -= this.OnParametroRetornado;
            base.Dispose();
        }
    }
}
