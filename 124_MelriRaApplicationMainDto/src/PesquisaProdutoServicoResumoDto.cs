/*
 * Carries paging input. Pagina is an Int16, so it holds at most 32767, and both values default to
 * 0.
 */
using System;
namespace MelriRa.Application.Main.Dto
{
    public class PesquisaProdutoServicoResumoDto : InformacaoBaseDto
    {
        #region Propriedades
        public Int16 Pagina { get; set; }
        public Int32 RegistrosPorPagina { get; set; }
        #endregion
    }
}
