using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// The price of an item or option: the value charged and the original value it is shown
    /// against when on promotion. Value is the charged value as a plain number.
    /// </summary>
    public class Price
    {
        public static Price Criar()
        {
            return new Price();
        }

        public decimal? value { get; set; }

        public decimal? originalValue { get; set; }

        [JsonIgnore]
        public decimal Value { get => value.GetValueOrDefault(); set => this.value = value; }

        public Price ComValue(decimal valor)
        {
            value = valor;
            return this;
        }

        public Price ComOriginalValue(decimal valor)
        {
            originalValue = valor;
            return this;
        }
    }
}
