/*
 * Collects a person's registration data for a report as flat settable properties: names, contact,
 * address, document numbers, segment description, credit limit and last-sale date, plus nested
 * custom-field and collaborator objects. Every string starts empty and both nested objects start
 * as instances, so a fresh object has no null members.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class PessoaRelatorioDto
    {
        public string Nome { get; set; } = string.Empty;
        public string Fantasia { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Cep { get; set; } = string.Empty;
        public string Endereco { get; set; } = string.Empty;
        public string Numero { get; set; } = string.Empty;
        public string Bairro { get; set; } = string.Empty;
        public string Municipio { get; set; } = string.Empty;
        public string Complemento { get; set; } = string.Empty;
        public string Uf { get; set; } = string.Empty;
        public string Celular { get; set; } = string.Empty;
        public string Telefone { get; set; } = string.Empty;
        public string TituloCpfCnpj { get; set; } = string.Empty;
        public string CpfCnpj { get; set; } = string.Empty;
        public string Ie { get; set; } = string.Empty;
        public string Rg { get; set; } = string.Empty;
        public string DescricaoTipoSegmentacao { get; set; } = string.Empty;
        public decimal LimiteCredito { get; set; }
        /// <summary>
        /// Defaults to the local time at construction, so an object built without a real last sale
        /// still shows a date.
        /// </summary>
        public DateTime DataUltimaVenda { get; set; } = DateTime.Now;
        /// <summary>
        /// The default is a PersonalizadoRelatorioDtoNull instance rather than null, so readers
        /// need no null check unless null is assigned.
        /// </summary>
        public PersonalizadoRelatorioDto CamposPersonalizados { get; set; } = new PersonalizadoRelatorioDtoNull();
        public ColaboradorIndustriaRelatorioDto ColaboradorIndustria { get; set; } = new ColaboradorIndustriaRelatorioDto();
    }
}
