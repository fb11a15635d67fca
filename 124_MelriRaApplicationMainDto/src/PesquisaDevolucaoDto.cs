/*
 * Holds return-search filters: a TipoDevolucaoPesquisa value and free text that starts empty and
 * cannot be set to null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    #nullable enable
    public class PesquisaDevolucaoDto : InformacaoBaseDto {
        /// <summary>
        /// Explicitly starts as Fornecedor, so a caller that never sets this still searches with
        /// that value.
        /// </summary>
        public TipoDevolucaoPesquisa TipoDevolucao { get; set; } = TipoDevolucaoPesquisa.Fornecedor;
        private string _informacao = string.Empty;
        public string Informacao { 
            get { 
                return _informacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.PesquisaDevolucaoDto::Informacao()' is null."); 
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.PesquisaDevolucaoDto::Informacao()' to null.");
                }
                _informacao = value;
            }
        }
    }
}
