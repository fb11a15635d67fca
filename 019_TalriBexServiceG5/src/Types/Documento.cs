/*
 * Lists the kinds of identity and registration document a record can carry. Each member from Cpf
 * to Af carries a readable Portuguese label in its Description attribute.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Documento
    {
        [Description("CPF - Cadastro de Pessoa Física")]
        Cpf,
        [Description("CNPJ - Cadastro Nacional de Pessoa Jurídica")]
        Cnpj,
        [Description("IE - Inscrição Estadual")]
        Ie,
        [Description("RG - Registro Geral")]
        Rg,
        [Description("Suframa - Superintendência da Zona Franca de Manaus")]
        Suframa,
        [Description("RM - Registro Municipal")]
        Rm,
        [Description("CNAE - Classificação Nacional de Atividades Econômicas")]
        Cnae,
        [Description("CRC - Conselho Regional de Contabilidade")]
        Crc,
        [Description("CTPS - Carteira de Trabalho e Previdência Social")]
        Ctps,
        [Description("CNH - Carteira Nacional de Habilitação")]
        Cnh,
        [Description("PIS/PASEP")]
        PisPasep,
        [Description("CRM - Conselho Regional de Medicina")]
        Crm,
        [Description("CRMV - Conselho Regional de Medicina Veterinária")]
        Crmv,
        [Description("CRO - Conselho Regional de Odontologia")]
        Cro,
        [Description("CRF - Conselho Regional de Farmácia")]
        Crf,
        [Description("COREN - Conselho Regional de Enfermagem")]
        Coren,
        [Description("IdEstrangeiro - Passaporte ou documento legal")]
        IdEstrangeiro,
        [Description("Nit - Número de inscrição no cadastro correspondente (PIS/PASEP/CI/SUS)")]
        Nit,
        [Description("Cei - Número de inscrição no Cadastro Específico do INSS")]
        Cei,
        [Description("LF - Número da Licença de Funcionamento")]
        Lf,
        [Description("AF - Número da Autorização de Funcionamento")]
        Af,
        /// <summary>
        /// The implicit members above run from Cpf at 0 to Af at 20, so the explicit 21 continues
        /// the sequence with no gap and no clash. InscricaoMunicipal through ZonaEleitoral carry no
        /// Description attribute, so anything that reads that attribute finds none for them.
        /// </summary>
        InscricaoMunicipal = 21,
        /// <summary>
        /// Nenhum is 22, not 0, so a field left at its default value holds Cpf rather than Nenhum.
        /// </summary>
        Nenhum = 22,
        OutroDocumento = 23,
        Passaporte = 24,
        Pis = 25,
        TituloEleitoral = 26,
        ZonaEleitoral = 27
    }
}
