/*
 * Holds a delivery address as eight strings and formats it as two lines of text.
 * PedidoIfoodEntregaDtoNull overrides every getter to return an empty string, giving an address
 * object that reads as empty.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood
{
    /// <summary>
    /// Lets a DataContract serializer accept the PedidoIfoodEntregaDtoNull subclass wherever this
    /// base type is declared.
    /// </summary>
    [KnownType(typeof(PedidoIfoodEntregaDtoNull))]
    public class PedidoIfoodEntregaDto
    {
        public virtual string Logradouro { get; set; } = string.Empty;

        public virtual string Numero { get; set; } = string.Empty;

        public virtual string Complemento { get; set; } = string.Empty;

        public virtual string Referencia { get; set; } = string.Empty;

        public virtual string Bairro { get; set; } = string.Empty;

        public virtual string Cep { get; set; } = string.Empty;

        public virtual string Municipio { get; set; } = string.Empty;

        public virtual string Uf { get; set; } = string.Empty;

        public virtual string ToText
        {
            get
            {
                // Example: Logradouro "Rua A", Numero "10", Complemento and Referencia empty,
                // Bairro "Centro", Municipio "Lins", Uf "SP", Cep "12345-678" gives "Rua A,
                // 10\nCentro Lins-SP CEP: 12345-678".
                var text = $"{Logradouro}, {Numero}\n";
                text += string.IsNullOrEmpty(Complemento) ? "" : $"{Complemento} ";
                text += string.IsNullOrEmpty(Referencia) ? "" : $"{Referencia} ";
                text += string.IsNullOrEmpty(Bairro) ? "" : $"{Bairro} ";
                // Municipio, Uf and Cep are written even when empty, so an all-empty address still
                // yields ", \n- CEP: ".
                text += $"{Municipio}-{Uf} CEP: {Cep}";
                return text;
            }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still store values, but reading
    /// them always returns an empty string.
    /// </summary>
    public class PedidoIfoodEntregaDtoNull : PedidoIfoodEntregaDto
    {
        public override string Logradouro => string.Empty;

        public override string Numero => string.Empty;

        public override string Complemento => string.Empty;

        public override string Referencia => string.Empty;

        public override string Bairro => string.Empty;

        public override string Cep => string.Empty;

        public override string Municipio => string.Empty;

        public override string Uf => string.Empty;

        /// <summary>
        /// Returns an empty string rather than the separators that the base ToText would produce
        /// from empty fields.
        /// </summary>
        public override string ToText => string.Empty;
    }
}
