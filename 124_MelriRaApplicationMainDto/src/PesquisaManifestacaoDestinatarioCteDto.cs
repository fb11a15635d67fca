/*
 * Holds filters for a recipient-manifestation search: an int date-type selector, a date-time
 * range, a situation and a history entry as CodigoDescricaoDto values, and free text. The two
 * object properties and the text start non-null. Their setters throw ArgumentNullException on
 * null, and their getters throw InvalidOperationException only if a field is null, which the
 * class's own code does not allow. The int and DateTime members are unguarded auto-properties.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaManifestacaoDestinatarioCteDto : InformacaoBaseDto {
        /// <summary>
        /// Is a raw int rather than an enum, so any value is stored as given; it is 0 when unset.
        /// </summary>
        public int TipoData { get; set; }
        /// <summary>
        /// Left unset, both bounds are DateTime.MinValue, and their order is not checked here.
        /// </summary>
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
        /// <summary>
        /// Each instance builds its own CodigoDescricaoDto, so reading Situacao right after
        /// construction returns an object rather than throwing.
        /// </summary>
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto Situacao { 
            get { 
                return _situacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Situacao()' is null."); 
            }
            set {
                // The cast to object forces a reference comparison, bypassing any == overload on
                // CodigoDescricaoDto.
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Situacao()' to null.");
                }
                _situacao = value;
            }
        }
        /// <summary>
        /// Uses the same per-instance default and the same null rules as Situacao.
        /// </summary>
        private CodigoDescricaoDto _historico = new CodigoDescricaoDto();
        public CodigoDescricaoDto Historico { 
            get { 
                return _historico ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Historico()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Historico()' to null.");
                }
                _historico = value;
            }
        }
        /// <summary>
        /// Empty text is the non-null way to leave this criterion blank.
        /// </summary>
        private string _informacao = string.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaManifestacaoDestinatarioCteDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    }
}
