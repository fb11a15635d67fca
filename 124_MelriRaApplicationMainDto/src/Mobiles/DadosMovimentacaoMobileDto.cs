/*
 * Holds the header of one fiscal movement exchanged with mobile clients: identification (model,
 * number, series, access key), timestamps, customer, status flags, total, instalments and print
 * and file attachments. Every text member and the instalment list start non-null, while Impressao
 * and Arquivos start null until assigned. No member is derived from another, so callers fill and
 * read each property on its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class DadosMovimentacaoMobileDto
    {
        /// <summary>
        /// Origem is a plain int that defaults to zero, and nothing here restricts its range.
        /// </summary>
        public int Origem { get; set; }
        private string id = string.Empty;

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        private string empresaReferencia = string.Empty;

        public string EmpresaReferencia
        {
            get { return this.empresaReferencia; }
            set { this.empresaReferencia = value; }
        }

        private string modelo = string.Empty;

        public string Modelo
        {
            get { return this.modelo; }
            set { this.modelo = value; }
        }

        private string numero = string.Empty;

        public string Numero
        {
            get { return this.numero; }
            set { this.numero = value; }
        }

        private string serie = string.Empty;

        public string Serie
        {
            get { return this.serie; }
            set { this.serie = value; }
        }

        private string chaveAcesso = string.Empty;

        public string ChaveAcesso
        {
            get { return this.chaveAcesso; }
            set { this.chaveAcesso = value; }
        }

        /// <summary>
        /// Emission and entry/exit times are kept as text, not DateTime, so no parsing or format
        /// check happens here, and a new instance holds them as empty strings.
        /// </summary>
        private string dataHoraEmissao = string.Empty;

        public string DataHoraEmissao
        {
            get { return this.dataHoraEmissao; }
            set { this.dataHoraEmissao = value; }
        }

        private string dataHoraEntradaSaida = string.Empty;

        public string DataHoraEntradaSaida
        {
            get { return this.dataHoraEntradaSaida; }
            set { this.dataHoraEntradaSaida = value; }
        }

        private string pessoaReferencia = string.Empty;

        public string PessoaReferencia
        {
            get { return this.pessoaReferencia; }
            set { this.pessoaReferencia = value; }
        }

        private string pessoaNome = string.Empty;

        public string PessoaNome
        {
            get { return this.pessoaNome; }
            set { this.pessoaNome = value; }
        }

        private string pessoaEmail = string.Empty;

        public string PessoaEmail
        {
            get { return this.pessoaEmail; }
            set { this.pessoaEmail = value; }
        }

        public bool ConsumidorFinal { get; set; }

        /// <summary>
        /// Autorizada, Rejeitada, Cancelada and Contingencia are independent flags; nothing in this
        /// class keeps them mutually exclusive or ties them to the reason fields below.
        /// </summary>
        public bool Autorizada { get; set; }

        public bool Rejeitada { get; set; }

        public bool Cancelada { get; set; }

        public bool Contingencia { get; set; }

        /// <summary>
        /// Total is stored as set rather than summed from Parcelas, so the two disagree unless the
        /// caller keeps them aligned.
        /// </summary>
        public decimal Total { get; set; }
        private string motivoRejeicao = string.Empty;

        public string MotivoRejeicao
        {
            get { return this.motivoRejeicao; }
            set { this.motivoRejeicao = value; }
        }

        private string motivoCancelamento = string.Empty;

        public string MotivoCancelamento
        {
            get { return this.motivoCancelamento; }
            set { this.motivoCancelamento = value; }
        }

        public bool Concluido { get; set; }
        /// <summary>
        /// Defaulting to an empty sequence lets a new instance be enumerated without a null check;
        /// assigning null through the setter removes that guarantee.
        /// </summary>
        private IEnumerable<ParcelaMobileDto> parcelas = Enumerable.Empty<ParcelaMobileDto>();

        public IEnumerable<ParcelaMobileDto> Parcelas
        {
            get { return this.parcelas; }
            set { this.parcelas = value; }
        }

        public Impressao Impressao { get; set; }
        public ArquivosDocumentoFiscalEletronicoMobileDto Arquivos { get; set; }
    }
}
