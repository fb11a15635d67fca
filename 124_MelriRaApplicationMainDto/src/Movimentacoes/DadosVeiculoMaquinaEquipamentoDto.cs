/*
 * Holds Cnpj, Cpf, InscricaoEstadual, Placa, two decimal readings and text fields. Strings start
 * empty and the decimals start at zero.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// The KnownType attribute names a subtype that a DataContract serializer may accept where this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(DadosVeiculoMaquinaEquipamentoDtoNull))]
    public class DadosVeiculoMaquinaEquipamentoDto
    {
        public virtual String RazaoSocial { get; set; } = string.Empty;
        public virtual String InscricaoEstadual { get; set; } = string.Empty;
        public virtual String Cnpj { get; set; } = string.Empty;
        public virtual String Cpf { get; set; } = string.Empty;
        public virtual String Placa { get; set; } = string.Empty;
        public virtual Decimal Quilometragem { get; set; }
        public virtual String UnidadeConsumidora { get; set; } = string.Empty;
        public virtual Decimal Horimetro { get; set; }
        public virtual String Observacao { get; set; } = string.Empty;
    }
}
