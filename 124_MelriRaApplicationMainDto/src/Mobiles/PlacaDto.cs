/*
 * Holds one vehicle's details (year, chassis, colour, fuel, make, model, engine data) as plain
 * settable properties, with no logic.
 */
#region


#endregion

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class PlacaDto
    {
        /// <summary>
        /// The only numeric member, so it defaults to 0. Every string member starts as empty, not
        /// null.
        /// </summary>
        public  int    AnoFabricacao      { get; set; }
        public string Chassi            { get; set; } = string.Empty;
        public string Cor               { get; set; } = string.Empty;
        public string Combustivel       { get; set; } = string.Empty;
        public string Marca             { get; set; } = string.Empty;
        public string Modelo            { get; set; } = string.Empty;
        public string Cilindrada        { get; set; } = string.Empty;
        public string Potencia          { get; set; } = string.Empty;
        public string Motor             { get; set; } = string.Empty;
        public string Segmento          { get; set; } = string.Empty;
    }
}
