/*
 * Describes a trailer: its owner, its vehicle and a port scheduling code. All three properties
 * start non-null and reject null assignment, so a trailer built with no data still yields usable
 * empty objects.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ReboqueDto
    {
        /// <summary>
        /// Defaults to ProprietarioVeiculoDtoNull, so code reading ProprietarioVeiculo.Documento
        /// gets string.Empty instead of a NullReferenceException.
        /// </summary>
        private ProprietarioVeiculoDto proprietarioField = new ProprietarioVeiculoDtoNull();
        public ProprietarioVeiculoDto ProprietarioVeiculo
        {
            get
            {
                return proprietarioField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                proprietarioField = value;
            }
        }

        /// <summary>
        /// Defaults to a VeiculoDtoNull instance for the same reason, so the Veiculo property never
        /// returns null.
        /// </summary>
        private VeiculoDto veiculoField = new VeiculoDtoNull();
        public VeiculoDto Veiculo
        {
            get
            {
                return veiculoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                veiculoField = value;
            }
        }

        /// <summary>
        /// A missing scheduling code is stored as string.Empty; assigning null throws
        /// ArgumentNullException.
        /// </summary>
        private string codigoAgendamentoPortoField = string.Empty;
        public string CodigoAgendamentoPorto
        {
            get
            {
                return codigoAgendamentoPortoField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                codigoAgendamentoPortoField = value;
            }
        }
    }
}
