/*
 * Carries the filter values for one search on top of InformacaoBaseDto: a situation as a
 * CodigoDescricaoDto, a TipoCTePesquisa value and free text. Situacao and Informacao start
 * non-null, their setters throw ArgumentNullException on null, and their getters therefore return
 * a usable object from construction onward.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaConhecimentoTransporteEletronicoDto: InformacaoBaseDto {
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto Situacao { 
            get { 
                return _situacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaConhecimentoTransporteEletronicoDto::Situacao()' is null."); 
            }
            set {
                // The cast to object keeps the null test a reference check, whatever == overloads
                // CodigoDescricaoDto may define.
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaConhecimentoTransporteEletronicoDto::Situacao()' to null.");
                }
                _situacao = value;
            }
        }
        /// <summary>
        /// Has no initialiser, so it holds the zero value of TipoCTePesquisa until a caller assigns
        /// it.
        /// </summary>
        public TipoCTePesquisa TipoCTe { get; set; }
        /// <summary>
        /// Starts empty, and null is refused by the setter, so empty text is how "no text filter"
        /// is represented here.
        /// </summary>
        private string _informacao = String.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaConhecimentoTransporteEletronicoDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaConhecimentoTransporteEletronicoDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    }
}
