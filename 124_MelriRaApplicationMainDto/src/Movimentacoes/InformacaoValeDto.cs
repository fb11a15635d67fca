/*
 * Describes one voucher used in a payment: a code, description, face value and amount paid.
 * Descricao stays null until assigned, even though its setter rejects null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class InformacaoValeDto
    {
        public int Codigo { get; set; }
        private string descricao;
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value ?? throw new System.ArgumentNullException(nameof(value)); }
        }
        public decimal Valor { get; set; }
        public decimal ValorPago { get; set; }
    }
}
