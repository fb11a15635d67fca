/*
 * Describes insurance for a CT-e: insurer name, policy number and who is responsible. The strings
 * start empty and Responsavel starts at NaoEspecificado.
 */
#region Diretivas

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class InformacaoSeguroDto
    {
        #region Propriedades

        private string nomeSeguradora = string.Empty;

        public string NomeSeguradora
        {
            get { return nomeSeguradora; }
            set
            {
                nomeSeguradora = value;
            }
        }

        private string apolice = string.Empty;

        public string Apolice
        {
            get { return apolice; }
            set
            {
                apolice = value;
            }
        }

        /// <summary>
        /// Computed on each read by passing Responsavel to HelperEnum.RetornarDescricao. Nothing is
        /// cached, so the result follows any later change to Responsavel.
        /// </summary>
        public string ResponsavelToText => HelperEnum.RetornarDescricao(Responsavel);

        public ResponsavelSeguroCTe Responsavel { get; set; } = ResponsavelSeguroCTe.NaoEspecificado;

        #endregion
    }
}
