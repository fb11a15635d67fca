/*
 * Holds the contact data of one person: name, phone, main and delivery addresses, trade name,
 * person in charge, document, e-mail and a note. All values are set by a single constructor.
 * Documento is taken from the CPF argument, or from the CNPJ argument when the CPF is null or
 * empty. The print date and time are not stored and come from the clock on each read.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    /// <summary>
    /// Every property except Nome has a public setter, so callers can change these values after
    /// construction.
    /// </summary>
    public class DadoPessoa : DadoBase
    {
        public string Nome { get; protected set; }
        /// <summary>
        /// Arguments are positional and almost all are strings, so the order must be kept exactly;
        /// a swapped pair compiles and fills the wrong property.
        /// </summary>
        public DadoPessoa(string nome, string telefone, string enderecoPrincipal, string enderecoPrincipalNumero, string enderecoPrincipalBairro, string enderecoPrincipalCep, string enderecoPrincipalMunicipio, string enderecoPrincipalUf, string enderecoPrincipalPais,
                                string enderecoEntrega, string enderecoEntregaNumero, string enderecoEntregaBairro, string enderecoEntregaCep, string enderecoEntregaMunicipio, string enderecoEntregaUf, string enderecoEntregaPais, string nomeFantasia, string responsavel, string documentoCpf,
                                string documentoCnpj, string email, long quantidadeEtiquetas, string observacao
            ) : base(quantidadeEtiquetas)
        {
            // QuantidadeEtiquetas is inherited from DadoBase and receives the same value already
            // passed to the base constructor.
            QuantidadeEtiquetas = quantidadeEtiquetas;
            Nome = nome;
            Telefone = telefone;
            EnderecoPrincipal = enderecoPrincipal;
            EnderecoPrincipalNumero = enderecoPrincipalNumero;
            EnderecoPrincipalBairro = enderecoPrincipalBairro;
            EnderecoPrincipalCep = enderecoPrincipalCep;
            EnderecoPrincipalMunicipio = enderecoPrincipalMunicipio;
            EnderecoPrincipalUf = enderecoPrincipalUf;
            EnderecoPrincipalPais = enderecoPrincipalPais;
            EnderecoEntrega = enderecoEntrega;
            EnderecoEntregaNumero = enderecoEntregaNumero;
            EnderecoEntregaBairro = enderecoEntregaBairro;
            EnderecoEntregaCep = enderecoEntregaCep;
            EnderecoEntregaMunicipio = enderecoEntregaMunicipio;
            EnderecoEntregaUf = enderecoEntregaUf;
            EnderecoEntregaPais = enderecoEntregaPais;
            NomeFantasia = nomeFantasia;
            Responsavel = responsavel;
            // Chooses the CPF whenever it has text and falls back to the CNPJ otherwise. With CPF
            // null and CNPJ "X" the result is "X"; with both empty the result is the CNPJ value.
            Documento = string.IsNullOrEmpty(documentoCpf) ? documentoCnpj : documentoCpf;
            Email = email;
            Observacao = observacao;
        }
        //Contato
        public string Telefone { get; set; }
        public string EnderecoPrincipal { get; set; }
        public string EnderecoPrincipalNumero { get; set; }
        public string EnderecoPrincipalBairro { get; set; }
        public string EnderecoPrincipalCep { get; set; }
        public string EnderecoPrincipalMunicipio { get; set; }
        public string EnderecoPrincipalUf { get; set; }
        public string EnderecoPrincipalPais { get; set; }
        public string EnderecoEntrega { get; set; }
        public string EnderecoEntregaNumero { get; set; }
        public string EnderecoEntregaBairro { get; set; }
        public string EnderecoEntregaCep { get; set; }
        public string EnderecoEntregaMunicipio { get; set; }
        public string EnderecoEntregaUf { get; set; }
        public string EnderecoEntregaPais { get; set; }
        public string NomeFantasia { get; set; }
        public string Responsavel { get; set; }
        public string Documento { get; set; }
        public string Email { get; set; }
        public string Observacao { get; set; }

       
        // Data e hora
        public DateTime DataImpressao { get { return DateTime.Now; } }
        /// <summary>
        /// Reads DateTime.Now on every access, just like DataImpressao above, so the value changes
        /// between reads and is never fixed at construction.
        /// </summary>
        public DateTime HoraImpressao { get { return DateTime.Now; } }
    }
}
