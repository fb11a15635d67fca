/*
 * Holds movement-search filters and paging on top of InformacaoBaseDto. These are an origin and a
 * situation, both as CodigoDescricaoDto, a date-time range, an enum that picks which date the
 * range is applied to, a page number and a page size. The two object properties start as new
 * instances; their setters reject null with ArgumentNullException, and their getters throw
 * InvalidOperationException only if a field is null. The nullable context is switched off again
 * after the class, so later code in the namespace is not annotated.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGestaoEmpresarialMovimentacaoDto : InformacaoBaseDto {
        /// <summary>
        /// Each instance gets its own CodigoDescricaoDto, so the getter works right after
        /// construction.
        /// </summary>
        private CodigoDescricaoDto _origemMovimentacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto OrigemMovimentacao { 
            get { 
                return _origemMovimentacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoDto::OrigemMovimentacao()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoDto::OrigemMovimentacao()' to null.");
                }
                _origemMovimentacao = value;
            }
        }
        /// <summary>
        /// Uses the same default and the same null rules as OrigemMovimentacao.
        /// </summary>
        private CodigoDescricaoDto _situacaoMovimentacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto SituacaoMovimentacao { 
            get { 
                return _situacaoMovimentacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoDto::SituacaoMovimentacao()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaGestaoEmpresarialMovimentacaoDto::SituacaoMovimentacao()' to null.");
                }
                _situacaoMovimentacao = value;
            }
        }
        /// <summary>
        /// Nothing here checks that the start comes before the end; unset values are
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
        /// <summary>
        /// Has no initialiser, so it holds the zero value of FiltroDataHoraMovimentacao until set.
        /// </summary>
        public FiltroDataHoraMovimentacao FiltroDataHora { get; set; }
        /// <summary>
        /// Paging values are short, so each lies between -32768 and 32767 and starts at 0, and
        /// nothing rejects zero or negatives.
        /// </summary>
        public short Pagina { get; set; }
        public short RegistrosPorPagina { get; set; }
    }

    #nullable disable
}
