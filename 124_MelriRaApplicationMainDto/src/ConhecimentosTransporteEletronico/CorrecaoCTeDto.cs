/*
 * Carries one correction entry as three strings (group, field and new value) plus an integer item
 * number. Each string is backed by a field that starts as an empty string, so an unassigned entry
 * reads as empty rather than null.
 */
#region Diretivas

using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class CorrecaoCTeDto
    {
        #region Propriedades

        private string grupoAlterado = string.Empty;

        public string GrupoAlterado
        {
            get { return grupoAlterado; }
            set
            {
                grupoAlterado = value;
            }
        }

        private string campoAlterado = string.Empty;

        public string CampoAlterado
        {
            get { return campoAlterado; }
            set
            {
                campoAlterado = value;
            }
        }

        private string valorAlterado = string.Empty;

        public string ValorAlterado
        {
            get { return valorAlterado; }
            set
            {
                valorAlterado = value;
            }
        }
        
        /// <summary>
        /// Starts at 0 when never assigned.
        /// </summary>
        public int NroItemAlterado { get; set; }
        #endregion
    }
}
