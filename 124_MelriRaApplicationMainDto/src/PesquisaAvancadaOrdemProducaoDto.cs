/*
 * Holds the criteria for an advanced search of production orders as a plain data object. It adds
 * properties to InformacaoBaseDto and has no methods of its own. Every reference-typed property is
 * backed by a private field that starts non-null, either an empty string or a new
 * CodigoDescricaoDto. Each such setter throws ArgumentNullException on null, and each getter
 * throws InvalidOperationException if its field is null, so callers can read any of them right
 * after construction without a null check. The two DateTime bounds are plain auto-properties, and
 * nothing here checks one against the other.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaAvancadaOrdemProducaoDto: InformacaoBaseDto {

        /// <summary>
        /// Each instance gets its own CodigoDescricaoDto, so two searches share a situation object
        /// only if a caller assigns the same one to both.
        /// </summary>
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        public CodigoDescricaoDto Situacao { 
            get { 
                // The throw branch runs only when _situacao is null. The field is initialised and
                // the setter refuses null, so the class's own code does not leave it null.
                return _situacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Situacao()' is null."); 
            }
            set {
                // Casting to object makes this a reference comparison, so an == operator
                // overloaded on CodigoDescricaoDto cannot change which values are rejected.
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Situacao()' to null.");
                }
                _situacao = value;
            }
        }

        /// <summary>
        /// Null is rejected, so an empty string is the only way to leave this criterion unfilled;
        /// blank or whitespace text is accepted as given.
        /// </summary>
        private string _numero = String.Empty;
        public string Numero { 
            get { 
                return _numero ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Numero()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Numero()' to null.");
                }
                _numero = value;
            }
        }
        private string _produto = String.Empty;
        public string Produto { 
            get { 
                return _produto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Produto()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::Produto()' to null.");
                }
                _produto = value;
            }
        }
        private string _descricaoOrdem = String.Empty;
        public string DescricaoOrdem { 
            get { 
                return _descricaoOrdem ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::DescricaoOrdem()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::DescricaoOrdem()' to null.");
                }
                _descricaoOrdem = value;
            }
        }
        /// <summary>
        /// If not set, both dates keep DateTime.MinValue, and nothing here requires DataInicial to
        /// be earlier than DataFinal.
        /// </summary>
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        /// <summary>
        /// Follows the same per-instance default and the same null rules as Situacao.
        /// </summary>
        private CodigoDescricaoDto _tipoBuscaNumero = new CodigoDescricaoDto();
        public CodigoDescricaoDto TipoBuscaNumero { 
            get { 
                return _tipoBuscaNumero ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::TipoBuscaNumero()' is null."); 
            }
            set {
                if ((object) value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.PesquisaAvancadaOrdemProducaoDto::TipoBuscaNumero()' to null.");
                }
                _tipoBuscaNumero = value;
            }
        }
    }
}
