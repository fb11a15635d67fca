/*
 * Edits a WhatsApp message template: description, message text and active flag.
 * ProjectedAsViewModel copies the DTO into the bound properties, and AtualizarDto writes them back
 * before saving. Both text fields carry validation attributes. The view model also supplies the
 * form, the titles and the help text shown beside the message field.
 */
#region Usings
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Util;
#endregion
namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappViewModel : ViewModelAtivoBase<MensagemWhatsappModeloDto>, IViewModelPrincipal
    {
        public MensagemWhatsappViewModel()
        {
        }

        public MensagemWhatsappViewModel(MensagemWhatsappModeloDto dto) : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings set to false, null, empty and whitespace-only descriptions all
        /// fail validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        /// <summary>
        /// Mensagem must be non-blank and must also pass the MarcadoresMensagemValidos check on its
        /// placeholders.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Mensagem' é obrigatório.")]
        [MarcadoresMensagemValidos]
        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        /// <summary>
        /// Loads Ativo, Descricao and Mensagem from Dto so the bound fields show the stored record.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Mensagem = Dto.Mensagem;
        }

        /// <summary>
        /// The help text is rebuilt on every read, and the placeholder list inside it comes from
        /// ListaMarcadores.
        /// </summary>
        public string AvisoTextoWhatsapp =>
            "Você pode personalizar a mensagem colocando palavras ou frases entre *asteriscos* para negrito ou entre _underline_ para itálico.\n" +
            "Também é possível copiar emojis do próprio WhatsApp e colá-los aqui.\n" +
            "\n" +
            "Logo abaixo da mensagem definida serão adicionados os links para acesso aos arquivos compartilhados.\n" +
            "Por exemplo:\n" +
            "Nota Fiscal Eletrônica: https://www.zenrizo.com.br/\n" +
            "Boleto: https://www.zenrizo.com.br/\n" +
            "\n" +
            "Também será adicionado um lembrete de que os arquivos ficarão disponíveis por 7 dias (Desconsiderar caso utilize o WD Connect).\n" +
            "\n" +
            "MARCADORES\n" +
            "Nas mensagens automáticas de cashback você pode usar os marcadores abaixo. Eles são trocados pela informação do cliente no momento do envio:" +
            string.Format("\n{0}", ListaMarcadores) +
            "\nExemplo: Olá {PrimeiroNome}, você tem {Saldo} de cashback disponível.\n" +
            "\n" +
            "Nem todos valem em todos os tipos: {ValorCreditado} só é preenchido na mensagem de cashback creditado; {ValorAVencer}, {DataValidade} e {DiasParaExpirar} só na de cashback a vencer.\n" +
            "Nos modelos de NF-e, DAV, boleto e demais documentos os marcadores ainda não são substituídos - nesses casos o texto é enviado exatamente como foi escrito.";

        private static string ListaMarcadores =>
            string.Join(", ", MensagemWhatsAppPlaceholder.Todos.Select(MensagemWhatsAppPlaceholder.Formatar));

        /// <summary>
        /// A DTO of any other type is left untouched. For a template DTO, the three edited values
        /// are copied over before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is MensagemWhatsappModeloDto memo)) return;

            memo.Ativo = Ativo;
            memo.Descricao = Descricao;
            memo.Mensagem = Mensagem;

            // The base receives the typed local memo, which refers to the same object as dto.
            base.AtualizarDto(ref memo);
        }

        /// <summary>
        /// Every call builds a new form from the current Dto.
        /// </summary>
        public IFormulario CriarFormulario() => new MensagemWhatsappModeloFormulario(Dto);

        public string ToTituloLista() => "Modelos de mensagem WhatsApp";

        public string ToTituloFicha() => "Modelo de mensagem WhatsApp";
    }
}
