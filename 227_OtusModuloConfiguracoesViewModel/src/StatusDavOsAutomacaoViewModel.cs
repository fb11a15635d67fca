/*
 * Edits the WhatsApp automation for one DAV/OS status: which message template to send and whether
 * to send the printout. The Dto constructor projects immediately, saving the original template
 * reference and flag so Alterado can compare the current editors against them.
 * RetornarDtoAtualizado writes the editors back into the same Dto instance and returns it.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class StatusDavOsAutomacaoViewModel : ViewModelDtoBase<StatusDavOsCadastroDto>
    {
        #region Campos

        /// <summary>
        /// Snapshot taken during projection; a null reference is stored as empty so null and empty
        /// do not count as a change.
        /// </summary>
        private string _referenciaOriginal;
        private bool _enviarImpressoOriginal;

        #endregion Campos

        #region Construtores

        /// <summary>
        /// Leaves Dto and the editors unset; projection returns early while Dto is null.
        /// </summary>
        public StatusDavOsAutomacaoViewModel() { }

        public StatusDavOsAutomacaoViewModel(StatusDavOsCadastroDto dto) : base(dto)
        {
            ProjectedAsViewModel();
        }

        #endregion Construtores

        #region Propriedades

        public string Descricao { get => GetProperty(() => Descricao); set => SetProperty(() => Descricao, value); }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagem { get => GetProperty(() => ModeloMensagem); set => SetProperty(() => ModeloMensagem, value); }

        public BoleanoViewModel EnviarImpresso { get => GetProperty(() => EnviarImpresso); set => SetProperty(() => EnviarImpresso, value); }

        /// <summary>
        /// True when the template reference or the send-printout flag differs from the snapshot;
        /// Descricao is not compared.
        /// </summary>
        public bool Alterado => ModeloMensagem.Referencia.ToStringEmptyWhenNull() != _referenciaOriginal || EnviarImpresso.Valor != _enviarImpressoOriginal;

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            if (Dto.IsNull())
                return;

            Descricao = Dto.Descricao.ToStringEmptyWhenNull();

            _referenciaOriginal = Dto.ModeloMensagemWhatsAppReferencia.ToStringEmptyWhenNull();
            _enviarImpressoOriginal = Dto.EnviarImpressoWhatsApp;

            ModeloMensagem = new SelecaoViewModel<MensagemWhatsappModeloDto>(new SelecaoDto
            {
                Titulo = string.Empty,
                Referencia = _referenciaOriginal,
                DescricaoReferencia = Dto.DescricaoModeloMensagemWhatsApp.ToStringEmptyWhenNull()
            }, "MensagemWhatsappModeloListaView", true);

            EnviarImpresso = new BoleanoViewModel(new BoleanoDto { Titulo = "Enviar", Valor = _enviarImpressoOriginal }, "");
        }

        public StatusDavOsCadastroDto RetornarDtoAtualizado()
        {
            var modeloMensagem = ModeloMensagem.Dto;

            Dto.ModeloMensagemWhatsAppReferencia = modeloMensagem.Referencia.ToStringEmptyWhenNull();
            // The description is cleared when no template is referenced, so an old description is
            // not saved without its template.
            Dto.DescricaoModeloMensagemWhatsApp = modeloMensagem.Referencia.IsNullOrEmpty() ? string.Empty : modeloMensagem.DescricaoReferencia.ToStringEmptyWhenNull();

            // The flag is read from the boolean editor created during projection.
            Dto.EnviarImpressoWhatsApp = EnviarImpresso.Valor;

            return Dto;
        }

        #endregion Métodos
    }
}
