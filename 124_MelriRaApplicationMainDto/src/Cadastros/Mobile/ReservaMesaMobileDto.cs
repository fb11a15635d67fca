/*
 * Describes a table reservation with a numeric table number, the person and an observation. Its
 * start and expiry times are kept as formatted strings, not DateTime.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    using System;

    public class ReservaMesaMobileDto : EntityBaseDto
    {
        private string pessoa = string.Empty;
        private string dataHora = string.Empty;
        private string dataHoraExpiracao = string.Empty;
        private string observacao = string.Empty;

        /// <summary>
        /// A long that defaults to 0 until a caller assigns a table.
        /// </summary>
        public virtual long NumeroMesa { get; set; }

        public virtual string Pessoa
        {
            get => pessoa; 
            set => pessoa = value;
        }
        
        public virtual string DataHora
        {
            get => dataHora; 
            set => dataHora = value;
        }
        
        public virtual string DataHoraExpiracao
        {
            get => dataHoraExpiracao;
            set => dataHoraExpiracao = value;
        }

        public virtual string Observacao
        {
            get => observacao; 
            set => observacao = value;
        }

        public ReservaMesaMobileDto()
        {
            pessoa = string.Empty;
            // Both times are seeded with DateTime.MinValue formatted as dd/MM/yyyy HH:mm:ss,
            // giving "01/01/0001 00:00:00" when '/' and ':' are used. In a custom .NET format
            // these characters become the current culture's separators, so code that parses these
            // strings needs the same pattern and culture.
            dataHora = DateTime.MinValue.ToString("dd/MM/yyyy HH:mm:ss");
            dataHoraExpiracao = DateTime.MinValue.ToString("dd/MM/yyyy HH:mm:ss");
            observacao = string.Empty;
        }
    }
}
