/*
 * Holds one lodging record for the mobile side as plain get/set properties, most of them backed by
 * private fields. The constructor fills those fields with empty strings, a new status object and
 * an empty history list, so a new instance doesn't return null for them. The consumed-products
 * sequence is not set there. Every property is virtual so HospedagemMobileDtoNull can replace the
 * getters with fixed defaults. KnownType names that subtype so a data-contract serializer can
 * accept it where this type is declared.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [KnownType(typeof (HospedagemMobileDtoNull))]
    public class HospedagemMobileDto : EntityMobileDto
    {
        #region Propertys

        [DataMember]
        public virtual string HospedagemReferencia
        {
            get { return referencia; }
            set { referencia = value; }
        }

        [DataMember]
        public virtual string AgrupamentoDescricao
        {
            get { return agrupamento_descricao; }
            set { agrupamento_descricao = value; }
        }

        [DataMember]
        public virtual string AgrupamentoReferencia
        {
            get { return agrupamento_referencia; }
            set { agrupamento_referencia = value; }
        }

        /// <summary>
        /// Auto-property with no backing field, so it reads 0 until a value is assigned.
        /// </summary>
        [DataMember]
        public virtual int Quarto
        {
            get;
            set;
        }

        [DataMember]
        public virtual SituacaoHospedagemDto SituacaoHospedagem
        {
            get { return situacao_hospedagem; }
            set { situacao_hospedagem = value; }
        }

        [DataMember]
        public virtual IEnumerable<HistoricoHospedagemDto> HistoricoHospedagem
        {
            get
            {
                return historico_hospedagens;
            }
            set
            {
                historico_hospedagens = value;
            }
        }

        /// <summary>
        /// DataInicial and DataFinal start at DateTime.MinValue, the DateTime default, and nothing
        /// here checks that the start comes before the end.
        /// </summary>
        [DataMember]
        public virtual System.DateTime DataInicial
        {
            get;
            set;
        }

        [DataMember]
        public virtual System.DateTime DataFinal
        {
            get;
            set;
        }

        [DataMember]
        public virtual IEnumerable<ProdutosConsumidosQuartoDto> ProdutosConsumidosQuarto
        {
            get
            {
                return produtos_consumidos_quarto;
            }
            set
            {
                produtos_consumidos_quarto = value;
            }
        }

        [DataMember]
        public virtual string MotivoManutencao
        {
            get { return motivo_manutencao; }
            set { motivo_manutencao = value; }
        }

        #endregion

        public HospedagemMobileDto()
        {
            referencia = string.Empty;
            agrupamento_descricao = string.Empty;
            agrupamento_referencia = string.Empty;
            situacao_hospedagem = new SituacaoHospedagemDto();
            // An empty list of the Null history subtype is stored in the base-typed field through
            // IEnumerable covariance, so callers can enumerate the history on a new instance
            // without a null check.
            historico_hospedagens = new List<HistoricoHospedagemDtoNull>();
            motivo_manutencao = string.Empty;
        }

        #region Private

        private string referencia;
        private SituacaoHospedagemDto situacao_hospedagem;
        private string agrupamento_descricao;
        private string agrupamento_referencia;
        private string motivo_manutencao;
        /// <summary>
        /// Not set by the constructor, so ProdutosConsumidosQuarto reads null on a new instance
        /// until a value is assigned.
        /// </summary>
        private IEnumerable<ProdutosConsumidosQuartoDto> produtos_consumidos_quarto;
        private IEnumerable<HistoricoHospedagemDto> historico_hospedagens;

        #endregion
    }
}
