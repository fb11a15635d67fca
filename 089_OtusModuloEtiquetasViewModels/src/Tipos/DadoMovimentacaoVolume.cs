/*
 * Holds the data for one movement-volume record as plain properties, all filled in one pass by a
 * single constructor. The properties fall into groups for contact and addresses, volume, movement
 * and carrier. Only Documento is derived when the object is built: the CPF argument is used unless
 * it is null or empty, and then the CNPJ argument is used instead. ToText exposes only the name.
 * The two print-time properties read the system clock on every access instead of storing a value.
 * The label quantity is handed to the base class constructor and then assigned again in the body.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    /// <summary>
    /// Apart from Nome, every property has a public setter, so any caller can change these values
    /// after construction without going through the constructor's rules.
    /// </summary>
    public class DadoMovimentacaoVolume : DadoBase
    {
        /// <summary>
        /// The setter is protected, so only this class or a subclass can change the name after
        /// construction; ToText depends on it.
        /// </summary>
        public string Nome { get; protected set; }
        /// <summary>
        /// Arguments are positional and most are strings, so swapping two of them still compiles
        /// and silently fills the wrong property. Callers must follow this exact order, including
        /// the separate CPF and CNPJ arguments that merge into Documento.
        /// </summary>
        public DadoMovimentacaoVolume(string nome, string telefone, string enderecoPrincipal, string enderecoPrincipalNumero, string enderecoPrincipalBairro, string enderecoPrincipalCep, string enderecoPrincipalMunicipio, string enderecoPrincipalUf, string enderecoPrincipalPais, 
                                string enderecoEntrega, string enderecoEntregaNumero, string enderecoEntregaBairro, string enderecoEntregaCep, string enderecoEntregaMunicipio, string enderecoEntregaUf, string enderecoEntregaPais, string nomeFantasia, string responsavel, string documentoCpf, 
                                string documentoCnpj, string email, long quantidadeEtiquetas, string observacao,
                                int volumeQuantidade, string volumeEspecie, string volumeMarca, string volumeNumeracao, decimal volumePesoLiquido, decimal volumePesoBruto, 
                                long movimentacaoNumero, DateTime movimentacaoDataEmissao, decimal movimentacaoTotal, string movimentacaoChaveAcesso, string movimentacaoNomeTecnicoResponsavel, 
                                string movimentacaoNomeVendedorResponsavel, string movimentacaoDescricaoPrioridade, decimal movimentacaoTotalPesoBruto, decimal movimentacaoTotalPesoLiquido,
                                string transportadoraNome, string transportadoraNomeFantasia, string transportadoraDocumento, string volumeContador
            ) : base(quantidadeEtiquetas)
        {
            // QuantidadeEtiquetas is not declared in this class, so it comes from DadoBase; the
            // same value is also passed to the base constructor above.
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
            // CPF wins whenever it has any text. For example, CPF "" with CNPJ "X" gives "X", and
            // CPF "A" with CNPJ "X" gives "A". When both are null or empty, the CNPJ value (null
            // or "") is stored.
            Documento = string.IsNullOrEmpty(documentoCpf) ? documentoCnpj : documentoCpf;
            Email = email;
            Observacao = observacao;
            VolumeQuantidade = volumeQuantidade;
            VolumeEspecie = volumeEspecie;
            VolumeMarca = volumeMarca;
            VolumeNumeracao = volumeNumeracao;
            VolumePesoLiquido = volumePesoLiquido;
            VolumePesoBruto = volumePesoBruto;

            // Movement values, including the issue date and the weight totals, are stored exactly
            // as passed; nothing here checks that the totals match the volume weights.
            MovimentacaoNumero = movimentacaoNumero;
            MovimentacaoDataEmissao = movimentacaoDataEmissao;
            MovimentacaoTotal = movimentacaoTotal;
            MovimentacaoChaveAcesso = movimentacaoChaveAcesso;
            MovimentacaoNomeTecnicoResponsavel = movimentacaoNomeTecnicoResponsavel;
            MovimentacaoNomeVendedorResponsavel = movimentacaoNomeVendedorResponsavel;
            MovimentacaoDescricaoPrioridade = movimentacaoDescricaoPrioridade;
            MovimentacaoTotalPesoBruto = movimentacaoTotalPesoBruto;
            MovimentacaoTotalPesoLiquido = movimentacaoTotalPesoLiquido;

            TransportadoraNome = transportadoraNome;
            TransportadoraNomeFantasia = transportadoraNomeFantasia;
            TransportadoraDocumento = transportadoraDocumento;
            VolumeContador = volumeContador;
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
        /// <summary>
        /// The setter is public, so later assignments can replace the value chosen between CPF and
        /// CNPJ in the constructor.
        /// </summary>
        public string Documento { get; set; }
        public string Email { get; set; }
        public string Observacao { get; set; }

        // Volume
        public int VolumeQuantidade { get; set; }
        public string VolumeEspecie { get; set; }
        public string VolumeMarca { get; set; }
        public string VolumeNumeracao { get; set; }
        public decimal VolumePesoLiquido { get; set; }
        public decimal VolumePesoBruto { get; set; }

        // Movimentação
        public long MovimentacaoNumero { get; set; }
        public DateTime MovimentacaoDataEmissao { get; set; }
        public decimal MovimentacaoTotal { get; set; }
        public string MovimentacaoChaveAcesso { get; set; }
        public string MovimentacaoNomeTecnicoResponsavel { get; set; }
        public string MovimentacaoNomeVendedorResponsavel { get; set; }
        public string MovimentacaoDescricaoPrioridade { get; set; }
        public decimal MovimentacaoTotalPesoBruto { get; set; }
        public decimal MovimentacaoTotalPesoLiquido { get; set; }

        //Transportadora
        public string TransportadoraNome { get; set; }
        public string TransportadoraNomeFantasia { get; set; }
        public string TransportadoraDocumento { get; set; }

        public string VolumeContador { get; set; }

        /// <summary>
        /// Returns only Nome; none of the address, volume or movement fields take part, so a null
        /// name gives a null text.
        /// </summary>
        public string ToText
        {
            get
            {
                return Nome;
            }
        }

        // Data e hora
        public DateTime DataImpressao { get { return DateTime.Now; } }
        /// <summary>
        /// Both this property and DataImpressao return DateTime.Now again on each read. The value
        /// reflects the moment it is read, not when the object was built, and two reads in a row
        /// can differ slightly.
        /// </summary>
        public DateTime HoraImpressao { get { return DateTime.Now; } }
    }
}
