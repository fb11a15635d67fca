/*
 * Holds a vehicle's registration, capacity and classification data. Its strings default to empty
 * and Uf defaults to a UFDtoNull, so reads of these properties do not start out null. The
 * constructor sets TipoRodado to Outros and ClassificacaoVeiculo to Caminhao. TipoCarroceria is
 * left at its enum default. ToText builds the display label from the plate and the UF
 * abbreviation.
 */
#region

using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (VeiculoDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class VeiculoDto : BaseDto
    {
        public VeiculoDto()
        {
            TipoRodado = TipoRodado.Outros;
            ClassificacaoVeiculo = ClassificacaoVeiculo.Caminhao;
        }

        public virtual string Placa { get; set; } = string.Empty;
        public virtual string Antt { get; set; } = string.Empty;
        public virtual UFDto Uf { get; set; } = new UFDtoNull();
        public virtual string Renavam { get; set; } = string.Empty;
        public virtual int Tara { get; set; }
        public virtual int CapacidadeKg { get; set; }
        public virtual int CapacidadeM3 { get; set; }
        public virtual TipoRodado TipoRodado { get; set; }
        public virtual TipoCarroceria TipoCarroceria { get; set; }
        public virtual ClassificacaoVeiculo ClassificacaoVeiculo { get; set; }
        public virtual string TermoAutorizacaoFretamento { get; set; } = string.Empty;

        public virtual string NumeroRegistroEstadual { get; set; } = string.Empty;

        [AlwaysNotNull]
        public override string ToText
        {
            get
            {
                // A vehicle with no plate shows as an empty string whatever its UF. With Placa
                // "ABC1234" and Uf.Sigla "SP", the result is "ABC1234 - SP".
                if (!Placa.IsNullOrEmpty())
                    return $"{Placa} - {Uf.Sigla}";
                else
                    return string.Empty;
            }
        }
    }
}
