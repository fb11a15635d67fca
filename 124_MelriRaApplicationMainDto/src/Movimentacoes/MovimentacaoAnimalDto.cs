/*
 * Holds animal data attached to a movement, the image bytes to add and the image references to
 * remove, and builds a printable text from these fields. The property defaults use empty strings,
 * empty sequences, today's date and a null-object custom-field holder, so the text builder can
 * read them without null checks. KnownType lets data-contract serialization accept the null
 * subclass where this base type is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(MovimentacaoAnimalDtoNull))]
    public class MovimentacaoAnimalDto
    {
        public virtual string AnimalReferencia { get; set; } = string.Empty;
        public virtual string AnimalNome { get; set; } = string.Empty;
        public virtual string Atendimento { get; set; } = string.Empty;
        public virtual bool PossuiGarantia { get; set; } = false;
        public virtual DateTime DataGarantia { get; set; } = DateTime.Today;
        public virtual PersonalizadoDto Personalizado { get; set; } = new PersonalizadoDtoNull();
        public IEnumerable<byte[]> Imagens { get; set; } = Enumerable.Empty<byte[]>();
        public IEnumerable<string> ImagensExcluir { get; set; } = Enumerable.Empty<string>();
        /// <summary>
        /// Builds lines in a fixed order and hands them to
        /// HelperString.LinhasParaTextoComEspacamento. An "Atendimento" line is added only when
        /// that value is not blank, followed by each custom field marked ExibirImpressao. For
        /// example, Atendimento "Consulta" plus one printable field "Raça" with value "SRD" gives
        /// "Atendimento: Consulta" and "Raça: SRD".
        /// </summary>
        public virtual string DadosCompletosToText
        {
            get
            {
                var lines = new List<string>();

                if (!string.IsNullOrWhiteSpace(Atendimento))
                {
                    lines.Add($"Atendimento: {Atendimento}");
                }

                lines.AddRange(Personalizado.Campos
                    .Where(x => x.ExibirImpressao)
                    .Select(campoPersonalizadoDto => $"{campoPersonalizadoDto.TipoPersonalizado.Descricao}: {campoPersonalizadoDto.ValorParaImpressao}"));

                return HelperString.LinhasParaTextoComEspacamento(lines.ToArray());
            }
        }
    }

    public class ImagemAnimalDto
    {
        public string FileName { get; set; } = string.Empty;
        public byte[] Image { get; set; } = new byte[0];
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// The overrides replace only the getters, so values assigned through the inherited setters are
    /// stored but never read back; PossuiGarantia is not overridden and still behaves normally.
    /// </summary>
    public class MovimentacaoAnimalDtoNull : MovimentacaoAnimalDto
    {
        public override string AnimalReferencia => string.Empty;
        public override string AnimalNome => string.Empty;
        public override string Atendimento => string.Empty;
        public override DateTime DataGarantia => DateTime.MinValue;
        public override PersonalizadoDto Personalizado =>  new PersonalizadoDtoNull();
    }

}
