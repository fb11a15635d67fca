/*
 * Holds ticket-search filters: free text that starts empty and rejects null, a TipoTicket value,
 * and a situation given as a plain int code.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGerenciadorTicketDto: InformacaoBaseDto {
        private string _informacao = String.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGerenciadorTicketDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGerenciadorTicketDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    
        public TipoTicket TipoTicket { get; set; }
        /// <summary>
        /// Is a raw int rather than an enum, so any number is accepted, and it is 0 until set.
        /// </summary>
        public int SituacaoCodigo { get; set; }
    }
}
