/*
 * Carries a product or service search as free text plus an integer type selector, which defaults
 * to 0.
 */
using System;
namespace MelriRa.Application.Main.Dto
{
    public class PesquisaProdutoServicoDto : InformacaoBaseDto
    {
        #region Propriedades
        public String Informacao { get; set; } = string.Empty;
        public Int32 TipoProdutoServico { get; set; }
        #endregion
    }
}
