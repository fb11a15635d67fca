/*
 * Stands in for an absent shift: only the getters are overridden, so reads give zero, empty text,
 * a MinValue timestamp or a new Null closing.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class TurnoMobileDtoNull : TurnoMobileDto
    {
        #region Propertys

        [DataMember]
        public override decimal SaldoInicial
        {
            get { return 0; }
        }

        [DataMember]
        public override string Observacao
        {
            get { return string.Empty; }
        }

        [DataMember]
        public override string DataHoraAbertura
        {
            // '/' and ':' in a custom format take the current culture's separators, so the text is
            // 01/01/0001 00:00 only under a slash and colon culture.
            get { return System.DateTime.MinValue.ToString("dd/MM/yyyy HH:mm"); }
        }

        [DataMember]
        public override FechamentoMobileDto FechamentoMobile
        {
            get { return new FechamentoMobileDtoNull(); }
        }

        #endregion
    }
}
