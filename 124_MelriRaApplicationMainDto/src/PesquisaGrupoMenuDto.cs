/*
 * Holds a menu-group search filter: an int group type and free text that starts empty and rejects
 * null with ArgumentNullException.
 */
using System;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaGrupoMenuDto : InformacaoBaseDto {
        /// <summary>
        /// Is a plain int with no range check, so any number is accepted, and it is 0 until set.
        /// </summary>
        public int TipoGrupoMenu { get; set; }
        private string _informacao = String.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGrupoMenuDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaGrupoMenuDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    }
}
