/*
 * Wraps one UFDto, starting from a UFDtoNull instance so that Uf reads as an object rather than
 * null before any assignment.
 */
#region Diretivas

using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class PercursoDto
    {
        #region Propriedades

        private UFDto uf = new UFDtoNull();
        public UFDto Uf
        {
            get { return uf; }
            set
            {
                uf = value;
            }
        }

        #endregion
    }
}
