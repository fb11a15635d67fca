using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar
{
    /// <summary>
    /// A change of a slip: the new due date to send, and the platform's answer (id, status, message).
    /// </summary>
    public class AlteracaoResponse
    {
        public static AlteracaoResponse Criar()
        {
            return new AlteracaoResponse();
        }

        public string id { get; set; }

        public string status { get; set; }

        public string mensagem { get; set; }

        public DateTime? data_de_vencimento { get; set; }

        public AlteracaoResponse ComData(DateTime? valor)
        {
            data_de_vencimento = valor;
            return this;
        }

        public AlteracaoResponse ComData(DateTime valor)
        {
            data_de_vencimento = valor;
            return this;
        }
    }
}
