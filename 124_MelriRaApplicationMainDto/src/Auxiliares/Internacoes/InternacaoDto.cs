/*
 * Carries one hospitalization record with its animal, owner, vet, box, clinical texts and child
 * lists, plus read-only text and hex code properties for display. Each reference and collection
 * starts as a null-object instance or an empty sequence, so the derived getters can read them
 * without null checks unless a caller assigns null. The ToText and Cor getters are recomputed on
 * every read, so changing RiscoInternacao, SituacaoInternacao, PrevisaoAlta, Alta or Obito changes
 * their output at once.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    /// <summary>
    /// Registers the null-object subtype with DataContractSerializer so an InternacaoDtoNull can be
    /// sent where an InternacaoDto is declared.
    /// </summary>
    [KnownType(typeof(InternacaoDtoNull))]
    public class InternacaoDto : EntityDto
    {
        public virtual string NomeAnimal { get; set; } = string.Empty;
        public virtual string AnimalToText { get; set; } = string.Empty;
        public virtual string AnimalReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Null-object defaults keep these references non-null on a new instance.
        /// </summary>
        public virtual PessoaDto Proprietario { get; set; } = new PessoaDtoNull();
        public virtual SituacaoInternacao SituacaoInternacao { get; set; } = SituacaoInternacao.EmAndamento;
        public virtual RiscoInternacao RiscoInternacao { get; set; } = RiscoInternacao.Verde;
        public virtual PessoaDto Veterinario { get; set; } = new PessoaDtoNull();
        public virtual string VeterinarioReferencia { get; set; } = string.Empty;
        public virtual BoxDto Box { get; set; } = new BoxDtoNull();
        /// <summary>
        /// DateTime.MinValue marks a missing discharge forecast, and PrevisaoAltaToText tests for
        /// exactly that value.
        /// </summary>
        public virtual DateTime PrevisaoAlta { get; set; } = DateTime.MinValue;
        public virtual long DavOsGerado { get; set; }
        public virtual string Queixa { get; set; } = string.Empty;
        public virtual string Diagnostico { get; set; } = string.Empty;
        public virtual string Prognostico { get; set; } = string.Empty;
        public virtual string AlergiasMarcacoes { get; set; } = string.Empty;
        public virtual string Usuario { get; set; } = string.Empty;
        public virtual DateTime DataUltimaEdicao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Empty sequences of the null subtype fit the base-typed property through IEnumerable
        /// covariance, so enumerating a new instance yields no items instead of throwing.
        /// </summary>
        public virtual IEnumerable<PesagemDto> Pesagens { get; set; } = Enumerable.Empty<PesagemDtoNull>();
        public virtual IEnumerable<OcorrenciaDto> Ocorrencias { get; set; } = Enumerable.Empty<OcorrenciaDtoNull>();
        public virtual IEnumerable<RelatoMedicoDto> RelatosMedicos { get; set; } = Enumerable.Empty<RelatoMedicoDtoNull>();
        public virtual IEnumerable<PrescricaoMedicaDto> PrescricoesMedicas { get; set; } = Enumerable.Empty<PrescricaoMedicaDtoNull>();
        public string RiscoInternacaoToText
        {
            get => RiscoInternacao.RetornarDescricao();
        }
        public string SituacaoInternacaoToText
        {
            // Alta is tested before Obito, so if both checks pass the text is "Alta"; the stored
            // enum description is used only when neither check passes.
            get => Alta.IsNot<AltaDtoNull>() ? "Alta" : Obito.IsNot<ObitoDtoNull>() ? "Óbito" : SituacaoInternacao.RetornarDescricao();
        }
        public string PrevisaoAltaToText
        {
            // Example: a new instance keeps MinValue and shows "Sem previsão"; any other date is
            // formatted as a date through FormatarData.
            get => PrevisaoAlta.Equals(DateTime.MinValue) ? "Sem previsão" : PrevisaoAlta.FormatarData(FormatoData.Data);
        }
        public virtual IEnumerable<PessoaDto> Veterinarios { get; set; } = Enumerable.Empty<PessoaDtoNull>();
        public virtual IEnumerable<BoxDto> Boxes { get; set; } = Enumerable.Empty<BoxDtoNull>();
        public virtual AltaDto Alta { get; set; } = new AltaDtoNull();
        public virtual ObitoDto Obito { get; set; } = new ObitoDtoNull();
        public virtual bool Edicao { get; set; }
        public string CorRiscoInternacao
        {
            get
            {
                // Each of the five named risk levels gets its own hex code string; any other value
                // falls back to the same string as Verde.
                switch (RiscoInternacao)
                {
                    case RiscoInternacao.Verde:
                        return "#f7f7f7";
                    case RiscoInternacao.Amarelo:
                        return "#12aede";
                    case RiscoInternacao.Laranja:
                        return "#d9d93f";
                    case RiscoInternacao.Vermelho:
                        return "#ff7e05";
                    case RiscoInternacao.Preto:
                        return "#8f1530";
                    default:
                        return "#f7f7f7";
                }
            }
        }
        public string CorSituacaoInternacao
        {
            get
            {
                // Only EmAndamento and Finalizada have cases; any other value, including an
                // out-of-range cast, gets the EmAndamento string.
                switch (SituacaoInternacao)
                {
                    case SituacaoInternacao.EmAndamento:
                        return "#ffffff";
                    case SituacaoInternacao.Finalizada:
                        return "#f5ed07";
                    default:
                        return "#ffffff";
                }
            }
        }
    }
}
