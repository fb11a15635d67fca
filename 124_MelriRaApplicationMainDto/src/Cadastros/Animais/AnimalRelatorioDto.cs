/*
 * Holds one report row that describes an animal together with its owner's name, address, document,
 * id and phone. Every text property reads and writes a private field that starts as an empty
 * string, and the birth date starts at DateTime.MinValue. IdadeToText is derived from the birth
 * date each time it is read and is never stored.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Function;
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [NullGuard(ValidationFlags.DisableReturnNullable)]
    public class AnimalRelatorioDto : EntityPersonalizadoBaseDto
    {
        public virtual string NomeAnimal { get => nomeAnimal; set => nomeAnimal = value; }
        public virtual string Microchip { get => microchip; set => microchip = value; }       
        public virtual string NomeProprietario { get => nomeProprietario; set => nomeProprietario = value; }
        public virtual string EnderecoProprietario { get => enderecoProprietario; set => enderecoProprietario = value; }
        public virtual string DocumentoProprietario { get => documentoProprietario; set => documentoProprietario = value; }
        public virtual string IdProprietario { get => idProprietario; set => idProprietario = value; }
        public virtual string TelefoneProprietario { get => telefoneProprietario; set => telefoneProprietario = value; }
        public virtual string Raca { get => raca; set => raca = value; }
        public virtual string Especie { get => especie; set => especie = value; }
        public virtual string Sexo { get => sexo; set => sexo = value; }
        public virtual string VivoToText { get => vivoToText; set => vivoToText = value; }
        public virtual DateTime DataNascimento { get => dataNascimento; set => dataNascimento = value; }
        /// <summary>
        /// Built on each read, with no caching. When DataNascimento is still DateTime.MinValue it
        /// returns an empty string; otherwise it returns the result of Calculos.CalcularIdade
        /// converted to text by the interpolation.
        /// </summary>
        public virtual string IdadeToText => DataNascimento != DateTime.MinValue ? $"{Calculos.CalcularIdade(DataNascimento)}" : string.Empty;
        /// <summary>
        /// An empty string is the default, so a text property that is never assigned reads as empty
        /// rather than null.
        /// </summary>
        private string nomeAnimal = string.Empty;
        private string microchip = string.Empty;
        private string nomeProprietario = string.Empty;
        private string enderecoProprietario = string.Empty;
        private string documentoProprietario = string.Empty;
        private string idProprietario = string.Empty;
        private string telefoneProprietario = string.Empty;
        private string raca = string.Empty;
        private string especie = string.Empty;
        private string sexo = string.Empty;
        private string vivoToText = string.Empty;
        /// <summary>
        /// DateTime.MinValue means the birth date is unknown, and IdadeToText checks for exactly
        /// this value.
        /// </summary>
        private DateTime dataNascimento = DateTime.MinValue;
    }
}
