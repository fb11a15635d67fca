/*
 * Groups the per-state entries of one grade rule. The list starts empty, never null, until a
 * caller replaces it.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeRegraDto
    {
        #region Campos

        private IList<SaneamentoGradeUfDto> ufs = new List<SaneamentoGradeUfDto>();

        #endregion Campos

        #region Propriedades

        public virtual IList<SaneamentoGradeUfDto> Ufs
        {
            get { return ufs; }
            set { ufs = value; }
        }

        #endregion Propriedades
    }
}
