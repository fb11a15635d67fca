/*
 * Holds one correction record tied to an NF-e through Chave_Nfe, with its text, sequence and
 * authorisation reply, all stored as given.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Nfe_Cce
    {
        public int Id { get; set; }
        public string Chave_Nfe { get; set; }
        public DateTime Data_Envio { get; set; }
        public int Sequencia { get; set; }
        public string Texto_Correcao { get; set; }
        public string Protocolo_Autorizacao { get; set; }
        public DateTime Data_Autorizacao { get; set; }
        public string Status_Resposta { get; set; }
        public int Lote { get; set; }
        public string Cnpj { get; set; }
        public string Numero_Nf { get; set; }
        /// <summary>
        /// Enviado_Por_Email and Ativo are strings, not bools, so their meaning depends on the
        /// values callers write.
        /// </summary>
        public string Enviado_Por_Email { get; set; }
        public string Ativo { get; set; }
        public string Serie_Nf { get; set; }
    }
}
