/*
 * Movement states: twenty described members valued 0 to 19, followed by aliases that reuse
 * existing values and one member at 25.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoMovimentacao
    {
        [Description("Aguardando")]
        Aguardando,
        [Description("Aprovado")]
        Aprovado,
        [Description("Atrasado")]
        Atrasado,
        [Description("Autorizado")]
        Autorizado,
        [Description("Cancelado")]
        Cancelado,
        [Description("Concluído")]
        Concluido,
        [Description("Cupom")]
        Cupom,
        [Description("Entregue")]
        Entregue,
        [Description("Impresso")]
        Impresso,
        [Description("Impresso no ECF")]
        ImpressoEcf,
        [Description("Inutilizado")]
        Inutilizado,
        [Description("Pendente")]
        Pendente,
        [Description("Recebido")]
        Recebido,
        [Description("Rejeitado")]
        Rejeitado,
        [Description("Transferido")]
        Transferido,
        [Description("Transmitido")]
        Transmitido,
        [Description("Enviado por e-mail")]
        EnviadoEMail,
        [Description("Contingência Offline")]
        ContingenciaOffLine,
        [Description("Contingência FS-DA")]
        ContingenciaFsDa,
        [Description("Todos")]
        Todos,
        /// <summary>
        /// These aliases share numbers with earlier members: Cancelada and Excluida are 4,
        /// Efetuando and Incompleta are 0, and Finalizada is 5. They therefore compare equal to
        /// those members, and Enum.ToString on such a value may return any of the matching names.
        /// </summary>
        Cancelada = Cancelado,
        Efetuando = Aguardando,
        Excluida = Cancelado,
        Finalizada = Concluido,
        Incompleta = Aguardando,
        /// <summary>
        /// RegistrandoDevolucao is set to 25, which leaves 20 to 24 without members.
        /// </summary>
        RegistrandoDevolucao = 25
    }
}
