/*
 * Main view model for one label configuration. It projects the active flag and description from
 * the DTO and offers a data source combo box built from the DTO's source code. On save it writes
 * those values back, and it can create the tabbed editing form.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Xpf.Core.DataSources;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaConfiguracaoViewModel : ViewModelAtivoBase<EtiquetaConfiguracaoDto>, IViewModelPrincipal {
        /// <summary>
        /// Leaves OrigemComboBox unset; AtualizarDto reads it, so saving needs an instance built
        /// with the DTO constructor.
        /// </summary>
        public EtiquetaConfiguracaoViewModel() {
        }

        public EtiquetaConfiguracaoViewModel(EtiquetaConfiguracaoDto dto) : base(dto) {
            // A source code of 0 lists every source, and any other code lists only the source it
            // maps to.
            OrigemComboBox = new OrigemComboBoxViewModel(Dto.CodigoOrigemDado);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Descrição' é obrigatório.")]
        public string Descricao {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public OrigemComboBoxViewModel OrigemComboBox { get; set; }

        #region Métodos

        public override void ProjectedAsViewModel() {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto) {
            var configuracao = dto as EtiquetaConfiguracaoDto;
            if (HelperObject.IsNull(configuracao))
                return;

            configuracao.Ativo = Ativo;
            configuracao.Descricao = Descricao;
            // Reads the code of the source selected in the combo box, so an item has to be
            // selected at this point.
            configuracao.CodigoOrigemDado = OrigemComboBox.ItemSelecionado.Codigo;
            base.AtualizarDto(ref configuracao);
        }

        public IFormulario CriarFormulario() {
            // The form is built from the DTO this view model holds, not from the values edited on
            // it.
            return new EtiquetaConfiguracaoFormulario(Dto);
        }

        #endregion

        #region IViewModelTitulo Members

        public string ToTituloLista() {
            return "Configurações de etiqueta";
        }

        public string ToTituloFicha() {
            return "Configuração de etiqueta";
        }

        #endregion
    }
}
