/*
 * Carries two search filters on top of InformacaoBaseDto: a situation as a CodigoDescricaoDto and
 * a free-text value. Both start non-null, each setter throws ArgumentNullException when given
 * null, and each getter throws InvalidOperationException only if its field is null. Neither can
 * become null through these accessors.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaControleEntregaDto : InformacaoBaseDto {
        /// <summary>
        /// A new CodigoDescricaoDto is created for every instance, so the getter can be read
        /// straight after construction.
        /// </summary>
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto Situacao { 
            get { 
                return _situacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaControleEntregaDto::Situacao()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaControleEntregaDto::Situacao()' to null.");
                }
                _situacao = value;
            }
        }
        /// <summary>
        /// Empty text is accepted and stored as is; only null is rejected.
        /// </summary>
        private string _informacao = String.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaControleEntregaDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaControleEntregaDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    }
}
