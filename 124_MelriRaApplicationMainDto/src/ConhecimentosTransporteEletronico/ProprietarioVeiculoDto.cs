/*
 * Describes a vehicle owner: CpfCnpj, charter authorization term, state registration number, name,
 * Ie and Uf strings, an owner type, and the owned VeiculoDto. ProprietarioVeiculoDtoNull overrides
 * all eight properties with fixed empty values. KnownType lets DataContract serialization accept
 * it where the base type is declared. Every backing field starts populated (strings empty, Veiculo
 * as a VeiculoDtoNull), so a new base instance reads no null until a setter stores one.
 */
#region Diretivas

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    using System.Runtime.Serialization;

    [KnownType(typeof (ProprietarioVeiculoDtoNull))]
    public class ProprietarioVeiculoDto
    {
        #region Propriedades

        private string cpfCnpj = string.Empty;

        #endregion

        #region Propriedades

        public virtual string CpfCnpj
        {
            get { return cpfCnpj; }
            set
            {
                cpfCnpj = value;
            }
        }

        private string termoAutorizacaoFretamento = string.Empty;

        public virtual string TermoAutorizacaoFretamento
        {
            get { return termoAutorizacaoFretamento; }
            set
            {
                termoAutorizacaoFretamento = value;
            }
        }

        private string numeroRegistroEstadual = string.Empty;

        public virtual string NumeroRegistroEstadual
        {
            get { return numeroRegistroEstadual; }
            set
            {
                numeroRegistroEstadual = value;
            }
        }

        private string nome = string.Empty;

        public virtual string Nome
        {
            get { return nome; }
            set
            {
                nome = value;
            }
        }

        private string inscricaoEstadual = string.Empty;

        public virtual string InscricaoEstadual
        {
            get { return inscricaoEstadual; }
            set
            {
                inscricaoEstadual = value;
            }
        }

        private string uf = string.Empty;

        public virtual string Uf
        {
            get { return uf; }
            set
            {
                uf = value;
            }
        }

        /// <summary>
        /// Defaults to TacAgregado rather than an unspecified member, and the null subclass returns
        /// that same member. The owner type alone therefore does not show whether an owner was
        /// filled in.
        /// </summary>
        public virtual TipoProprietarioVeiculoCte TipoProprietario { get; set; } = TipoProprietarioVeiculoCte.TacAgregado;

        private VeiculoDto veiculo = new VeiculoDtoNull();

        public virtual VeiculoDto Veiculo
        {
            get { return veiculo; }
            set
            {
                veiculo = value;
            }
        }

        #endregion
    }

    public class ProprietarioVeiculoDtoNull : ProprietarioVeiculoDto
    {
        #region Propriedades

        /// <summary>
        /// These are getter-only overrides. The inherited setters still write the base backing
        /// fields, but reads on this object keep returning empty strings and fixed values.
        /// </summary>
        public override string CpfCnpj => string.Empty;

        public override string TermoAutorizacaoFretamento => string.Empty;

        public override string NumeroRegistroEstadual => string.Empty;

        public override string Nome => string.Empty;

        public override string InscricaoEstadual => string.Empty;

        public override string Uf => string.Empty;

        public override TipoProprietarioVeiculoCte TipoProprietario => TipoProprietarioVeiculoCte.TacAgregado;

        /// <summary>
        /// Builds a new VeiculoDtoNull on every read, so two reads return different instances and
        /// reference comparisons between them fail.
        /// </summary>
        public override VeiculoDto Veiculo => new VeiculoDtoNull();

        #endregion
    }
}
