/*
 * Holds movement-search filters with several fields. There is an int situation code, two text
 * values (a reference person and general information), a third text value, a date-time range with
 * an int selector for which date applies, and two flags that start true. Each string property
 * starts empty, and its setter throws ArgumentNullException on null, so reads never yield null.
 * The explicit empty constructor runs after the field and property initialisers, so the defaults
 * are already in place when it is called.
 */
using System;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaMovimentacaoCtrcDto: InformacaoBaseDto {
        /// <summary>
        /// Is a plain int here, unlike the CodigoDescricaoDto situations in other Pesquisa DTOs, so
        /// any number is accepted; it is 0 when unset.
        /// </summary>
        public int Situacao { get; set; }
        private string _pessoaReferencia = String.Empty;
        public string PessoaReferencia { 
            get { 
                return _pessoaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::PessoaReferencia()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::PessoaReferencia()' to null.");
                }
                _pessoaReferencia = value;
            }
        }
        private string _informacao = String.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
        /// <summary>
        /// Both bounds default to DateTime.MinValue and are not checked against each other.
        /// </summary>
        public DateTime DataHoraInicial { get; set; }
        public DateTime DataHoraFinal { get; set; }
        /// <summary>
        /// Starts true rather than false, so a new instance has both Ativo and PesquisaAvancada set
        /// unless a caller clears them.
        /// </summary>
        public bool Ativo { get; set; } = true;
        public bool PesquisaAvancada { get; set; } = true;
        /// <summary>
        /// Does nothing itself; the initialisers have already set the strings to empty and the two
        /// flags to true before the body runs.
        /// </summary>
        public PesquisaMovimentacaoCtrcDto() {
        }
        /// <summary>
        /// Is an unchecked int selector that is 0 until assigned.
        /// </summary>
        public int TipoData { get; set; }
        /// <summary>
        /// Is guarded like the other strings: it starts empty and null is refused by the setter.
        /// </summary>
        private string _texto = String.Empty;
        public string Texto { 
            get { 
                return _texto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::Texto()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaMovimentacaoCtrcDto::Texto()' to null.");
                }
                _texto = value;
            }
        }
    }
}
