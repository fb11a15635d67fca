/*
 * Report line for one add-on sold from the menu, with quantity, price, discount and total as
 * separate stored values. Total is not computed from the others here, so whoever fills the object
 * must keep them consistent.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class AdicionalVendidoCardapioDto
    {
        [DataMember]
        public string Descricao { get; set; } = string.Empty;

        [DataMember]
        public decimal Quantidade { get; set; }

        [DataMember]
        public decimal PrecoVenda { get; set; }

        [DataMember]
        public decimal Desconto { get; set; }

        [DataMember]
        public decimal Total { get; set; }

        [DataMember]
        public int NumeroItensVendidos { get; set; }

        [DataMember]
        public string CodigoInterno { get; set; } = string.Empty;
    }
}
