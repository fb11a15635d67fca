/*
 * Data contract for one sold item in a report. It ties the buyer and the selling company, each
 * given by name and CPF/CNPJ text, to the product's codes, description, quantity, price and total.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class ItemVendidoDto
    {
        [DataMember]
        public string NomePessoa { get; set; } = string.Empty;

        [DataMember]
        public string CpfCnpjPessoa { get; set; } = string.Empty;

        [DataMember]
        public string Empresa { get; set; } = string.Empty;

        [DataMember]
        public string CnpjEmpresa { get; set; } = string.Empty;

        [DataMember]
        public string CodigoInterno { get; set; } = string.Empty;

        [DataMember]
        public string CodigoBarras { get; set; } = string.Empty;

        [DataMember]
        public string Descricao { get; set; } = string.Empty;

        [DataMember]
        public decimal Quantidade { get; set; }

        [DataMember]
        public decimal Preco { get; set; }

        /// <summary>
        /// Stored, not computed from Quantidade times Preco, so the code that fills the object must
        /// set it.
        /// </summary>
        [DataMember]
        public decimal Total { get; set; }
    }
}
