/*
 * Pairs a loading and an unloading location and renders both as one summary line. Both parts start
 * as empty instances, so ToText can read them without null checks. CargaLotacaoDtoNull is the
 * null-object variant, and KnownType registers it so a data-contract serializer can carry it
 * wherever CargaLotacaoDto is declared.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    [KnownType(typeof (CargaLotacaoDtoNull))]
    public class CargaLotacaoDto
    {
        private CargaLotacaoCarregamentoDto _carregamento = new CargaLotacaoCarregamentoDto();
        public virtual CargaLotacaoCarregamentoDto Carregamento { get { return _carregamento; } set { _carregamento = value; } }

        private CargaLotacaoDescarregamentoDto _descarregamento = new CargaLotacaoDescarregamentoDto();
        public virtual CargaLotacaoDescarregamentoDto Descarregamento { get { return _descarregamento; } set { _descarregamento = value; } }

        /// <summary>
        /// Each side prints its CEP in 00000-000 form when HelperString.ToInt gives a positive
        /// number, and Latitude/Longitude otherwise; if ToInt yields 1310100, the CEP prints as
        /// 01310-100.
        /// </summary>
        public string ToText => 
            $"Carregamento: {(HelperString.ToInt(Carregamento.Cep) > 0 ? HelperString.ToInt(Carregamento.Cep).ToString("00000-000") : string.Format("{0}/{1}", Carregamento.Latitude, Carregamento.Longitude))} - Descarregamento: {(HelperString.ToInt(Descarregamento.Cep) > 0 ? HelperString.ToInt(Descarregamento.Cep).ToString("00000-000") : string.Format("{0}/{1}", Descarregamento.Latitude, Descarregamento.Longitude))}";
    }

    public class CargaLotacaoDtoNull : CargaLotacaoDto
    {
        /// <summary>
        /// Only the getters are overridden, so each read returns a fresh empty part, and values
        /// assigned through the inherited setters are never read back.
        /// </summary>
        public override CargaLotacaoCarregamentoDto Carregamento => new CargaLotacaoCarregamentoDto();
        public override CargaLotacaoDescarregamentoDto Descarregamento => new CargaLotacaoDescarregamentoDto();
    }
}
