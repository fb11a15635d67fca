/*
 * Defines the shift DTO for the mobile side and, in the same file, HospedagemMobileDtoNull.
 * TurnoMobileDto keeps an opening balance, a note, the opening date-time as text and a closing
 * object, all virtual so TurnoMobileDtoNull can replace their getters. HospedagemMobileDtoNull
 * overrides only the getters of HospedagemMobileDto, so its inherited setters still store values
 * in the base fields. Every read, however, returns a fixed empty, zero or MinValue value, or a
 * fresh object, letting it stand in wherever a lodging is absent.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [KnownType(typeof(TurnoMobileDtoNull))]
    public class TurnoMobileDto : EntityMobileDto
    {
        #region Propertys

        [DataMember]
        public virtual decimal SaldoInicial { get; set; }

        [DataMember]
        public virtual string Observacao
        {
            get { return observacao; }
            set { observacao = value; }
        }
        /// <summary>
        /// The opening date and time travel as text, not as a DateTime, and the constructor leaves
        /// this null until it is set.
        /// </summary>
        [DataMember]
        public virtual string DataHoraAbertura
        {
            get { return dataHoraAbertura; }
            set { dataHoraAbertura = value; }
        }

        [DataMember]
        public virtual FechamentoMobileDto FechamentoMobile
        {
            get { return fechamentoMobile; }
            set { fechamentoMobile = value; }
        }

        #endregion

        #region Ctor

        public TurnoMobileDto()
        {
            observacao = string.Empty;
            // Starts with the Null closing object rather than null, so a shift with no closing
            // still has a FechamentoMobile to read.
            fechamentoMobile = new FechamentoMobileDtoNull();
        }

        #endregion

        #region Private

        private string observacao;

        private string dataHoraAbertura;

        private FechamentoMobileDto fechamentoMobile;

        #endregion
    }
    /// <summary>
    /// Writes through the inherited setters are accepted, but no getter below reads the stored
    /// field back.
    /// </summary>
    public class HospedagemMobileDtoNull : HospedagemMobileDto
    {
        #region Propertys

        [DataMember]
        public override string HospedagemReferencia
        {
            get { return string.Empty; }
        }

        [DataMember]
        public override string AgrupamentoDescricao
        {
            get { return string.Empty; }
        }


        [DataMember]
        public override int Quarto
        {
            get { return 0; }
        }

        [DataMember]
        public override SituacaoHospedagemDto SituacaoHospedagem
        {
            // Builds a new status object on every read, so changes made to a returned instance are
            // not kept.
            get { return new SituacaoHospedagemDto(); }
        }

        [DataMember]
        public override System.Collections.Generic.IEnumerable<Cadastros.Hospedagens.HistoricoHospedagemDto> HistoricoHospedagem
        {
            get
            {
                // Returns a fresh empty list on each read, typed as the Null history subtype and
                // passed out through IEnumerable covariance.
                return new System.Collections.Generic.List<Cadastros.Hospedagens.HistoricoHospedagemDtoNull>();
            }
        }

        [DataMember]
        public override System.DateTime DataInicial
        {
            get
            {
                return System.DateTime.MinValue;
            }
        }

        [DataMember]
        public override System.DateTime DataFinal
        {
            get
            {
                return System.DateTime.MinValue;
            }
        }

        [DataMember]
        public override System.Collections.Generic.IEnumerable<Cadastros.Hospedagens.ProdutosConsumidosQuartoDto> ProdutosConsumidosQuarto
        {
            get
            {
                return System.Linq.Enumerable.Empty<Cadastros.Hospedagens.ProdutosConsumidosQuartoDtoNull>();
            }
        }

        [DataMember]
        public override string MotivoManutencao
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
