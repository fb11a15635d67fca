/*
 * Carries a scheduled appointment for the mobile side through data-contract serialization. Each
 * string property is backed by a private field. The constructor sets every field to a non-null
 * value, so a freshly built instance exposes no null strings until a caller assigns one. The
 * constructor also proposes a default time window that starts 60 minutes after the current local
 * time and ends 90 minutes after it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    /// <summary>
    /// With DataContract, DataContractSerializer writes only the members marked DataMember. Here
    /// every public property is marked and the private backing fields are not, so the data travels
    /// under the property names.
    /// </summary>
    [DataContract]
    public class AgendamentoMobileDto : EntityMobileDto
    {
        #region Campos
        private string empresaReferencia;
        private string usuarioReferencia;
        private string usuarioNome;
        private string dataHoraInicial;
        private string dataHoraFinal;
        private string pessoaReferencia;
        private string pessoaNome;
        private string telefone;
        private string posVendaMovimentacaoReferencia;
        private string assunto;
        private string observacao;
        private string descricaoStatus;
        private string descricaoMotivo;
        #endregion
        #region Propriedades
        [DataMember]
        public string EmpresaReferencia
        {
            get => empresaReferencia;
            set => empresaReferencia = value;
        }

        [DataMember]
        public string UsuarioReferencia
        {
            get => usuarioReferencia;
            set => usuarioReferencia = value;
        }

        [DataMember]
        public string UsuarioNome
        {
            get => usuarioNome;
            set => usuarioNome = value;
        }

        /// <summary>
        /// The start is kept as text in the "dd/MM/yyyy HH:mm" shape rather than as a DateTime.
        /// Anything comparing or ordering appointments has to parse it back.
        /// </summary>
        [DataMember]
        public string DataHoraInicial
        {
            get => dataHoraInicial;
            set => dataHoraInicial = value;
        }

        [DataMember]
        public string DataHoraFinal
        {
            get => dataHoraFinal;
            set => dataHoraFinal = value;
        }

        [DataMember]
        public string PessoaReferencia
        {
            get => pessoaReferencia;
            set => pessoaReferencia = value;
        }

        [DataMember]
        public string PessoaNome
        {
            get => pessoaNome;
            set => pessoaNome = value;
        }

        [DataMember]
        public string Telefone
        {
            get => telefone;
            set => telefone = value;
        }

        [DataMember]
        public string PosVendaMovimentacaoReferencia
        {
            get => posVendaMovimentacaoReferencia;
            set => posVendaMovimentacaoReferencia = value;
        }

        [DataMember]
        public string Assunto
        {
            get => assunto;
            set => assunto = value;
        }

        [DataMember]
        public string Observacao
        {
            get => observacao;
            set => observacao = value;
        }

        /// <summary>
        /// Label and Status are plain ints with no initializer and default to 0. DescricaoStatus
        /// and DescricaoMotivo are separate text fields that this class never fills from them.
        /// </summary>
        [DataMember]
        public int Label { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public bool Cancelado { get; set; }

        [DataMember]
        public string DescricaoStatus
        {
            get => descricaoStatus;
            set => descricaoStatus = value;
        }
        [DataMember]
        public string DescricaoMotivo
        {
            get => descricaoMotivo;
            set => descricaoMotivo = value;
        }
        #endregion
        #region Construtores
        /// <summary>
        /// The constructor assigns the defaults field by field. A new string field added to this
        /// class needs its own line here, or it starts as null.
        /// </summary>
        public AgendamentoMobileDto()
        {            
            #region Campos
            empresaReferencia = string.Empty;
            usuarioReferencia = string.Empty;
            usuarioNome = string.Empty;
            // For example, if the clock reads 14:10, the start becomes 15:10 here and the end
            // becomes 15:40 below. In the custom format, "/" is replaced by the current culture's
            // date separator, so the text can differ between machines.
            DateTime dt = DateTime.Now;
            dt = dt.AddMinutes(60);
            dataHoraInicial = dt.ToString("dd/MM/yyyy HH:mm");
            // DateTime.Now is read a second time instead of reusing the first reading. If the two
            // reads straddle a minute boundary, the window can come out as 31 minutes.
            dt = DateTime.Now;
            dt = dt.AddMinutes(90);
            dataHoraFinal = dt.ToString("dd/MM/yyyy HH:mm");
            pessoaReferencia = string.Empty;
            pessoaNome = string.Empty;
            telefone = string.Empty;
            posVendaMovimentacaoReferencia = string.Empty;
            assunto = string.Empty;
            observacao = string.Empty;
            descricaoStatus = string.Empty;
            descricaoMotivo = string.Empty;
            #endregion
        }
        #endregion

    }
}
