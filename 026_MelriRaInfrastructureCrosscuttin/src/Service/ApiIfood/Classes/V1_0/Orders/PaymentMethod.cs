namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// One way an order is paid: the value, the method (CREDIT, DEBIT, CASH, PIX, MEAL_VOUCHER,
    /// FOOD_VOUCHER, DIGITAL_WALLET, ...), whether online (ONLINE) or on delivery (OFFLINE), and the
    /// card, wallet or change details.
    /// </summary>
    public class PaymentMethod
    {
        public decimal value { get; set; }

        public string currency { get; set; }

        public string method { get; set; }

        public string type { get; set; }

        public bool prepaid { get; set; }

        public Cash cash { get; set; }

        public Card card { get; set; }

        public Wallet wallet { get; set; }

        /// <summary>
        /// The method in the words the store's payment kinds use.
        /// </summary>
        public string ObterEspecie()
        {
            switch (method)
            {
                case "CREDIT": return "Cartão de Crédito";
                case "DEBIT": return "Cartão de Débito";
                case "CASH": return "Dinheiro";
                case "PIX": return "Pix";
                case "MEAL_VOUCHER": return "Vale Refeição";
                case "FOOD_VOUCHER": return "Vale Alimentação";
                case "DIGITAL_WALLET": return "Carteira Digital";
                default: return method;
            }
        }
    }
}
