/*
 * Data for labels about an object in a movement. Customer and address values, object
 * identification, defect, diagnosis, warranty date and movement totals are copied into plain
 * properties for report bindings. DadoBase repeats this object in DadosRelatorio once per label.
 * Documento is the only value derived at construction; ToText returns Nome, and DataImpressao and
 * HoraImpressao read the clock on each access.
 */
using System;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class DadoMovimentacaoObjeto : DadoBase
    {
        /// <summary>
        /// The last four object fields come after the movement values instead of with the other
        /// object fields, so positional callers must follow this order exactly. The mix of string,
        /// int, decimal and DateTime catches only some swapped arguments.
        /// </summary>
        public DadoMovimentacaoObjeto(
            string nome,
            string telefone,
            string enderecoPrincipal,
            string enderecoPrincipalNumero,
            string enderecoPrincipalBairro,
            string enderecoPrincipalCep,
            string enderecoPrincipalMunicipio,
            string enderecoPrincipalUf,
            string enderecoPrincipalPais,
            string enderecoEntrega,
            string enderecoEntregaNumero,
            string enderecoEntregaBairro,
            string enderecoEntregaCep,
            string enderecoEntregaMunicipio,
            string enderecoEntregaUf,
            string enderecoEntregaPais,
            string nomeFantasia,
            string responsavel,
            string documentoCpf,
            string documentoCnpj,
            string email,
            long quantidadeEtiquetas,
            string observacao,

            string objetoDescricao,
            string objetoSerial,
            string objetoPlaca,
            string objetoChassi,
            string objetoModelo,
            string objetoMarca,
            string objetoRenavam,
            string objetoCor,
            int objetoAnoFabricacao,
            string defeito,
            string diagnostico,
            DateTime dataGarantia,

            long movimentacaoNumero,
            DateTime movimentacaoDataEmissao,
            decimal movimentacaoTotal,
            string movimentacaoChaveAcesso,
            string movimentacaoNomeTecnicoResponsavel,
            string movimentacaoNomeVendedorResponsavel,
            string movimentacaoDescricaoPrioridade,
            decimal movimentacaoTotalPesoBruto,
            decimal movimentacaoTotalPesoLiquido,
            string objetoCilindrada,
            string objetoPotencia,
            string objetoMotor,
            string objetoSegmento)
            : base(quantidadeEtiquetas)
        {
            // Goes through the same setter the base constructor already used. The list entries are
            // this object itself, so the values assigned below are visible through every entry.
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
            // A non-empty CPF is used; a null or empty CPF falls back to CNPJ, and when both are
            // null the result is null.
            Documento = string.IsNullOrEmpty(documentoCpf) ? documentoCnpj : documentoCpf;
            Email = email;
            Observacao = observacao;
            
            // All object fields are strings except ObjetoAnoFabricacao, an int. DataGarantia is a
            // non-nullable DateTime, so a missing warranty date cannot be passed as null.
            ObjetoDescricao = objetoDescricao;
            ObjetoSerial = objetoSerial;
            ObjetoPlaca = objetoPlaca;
            ObjetoChassi = objetoChassi;
            ObjetoModelo = objetoModelo;
            ObjetoMarca = objetoMarca;
            ObjetoRenavam = objetoRenavam;
            ObjetoCor = objetoCor;
            ObjetoAnoFabricacao = objetoAnoFabricacao;
            Defeito = defeito;
            Diagnostico = diagnostico;
            DataGarantia = dataGarantia;

            MovimentacaoNumero = movimentacaoNumero;
            MovimentacaoDataEmissao = movimentacaoDataEmissao;
            MovimentacaoTotal = movimentacaoTotal;
            MovimentacaoChaveAcesso = movimentacaoChaveAcesso;
            MovimentacaoNomeTecnicoResponsavel = movimentacaoNomeTecnicoResponsavel;
            MovimentacaoNomeVendedorResponsavel = movimentacaoNomeVendedorResponsavel;
            MovimentacaoDescricaoPrioridade = movimentacaoDescricaoPrioridade;
            MovimentacaoTotalPesoBruto = movimentacaoTotalPesoBruto;
            MovimentacaoTotalPesoLiquido = movimentacaoTotalPesoLiquido;
            // Assigned last, matching their place at the end of the parameter list.
            ObjetoCilindrada = objetoCilindrada;
            ObjetoPotencia = objetoPotencia;
            ObjetoMotor = objetoMotor;
            ObjetoSegmento = objetoSegmento;
        }

        /// <summary>
        /// Only the constructor or a subclass can change Nome; every other property here has a
        /// public setter.
        /// </summary>
        public string Nome { get; protected set; }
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
        /// Holds the CPF-or-CNPJ choice made in the constructor; a later assignment overrides it
        /// freely.
        /// </summary>
        public string Documento { get; set; }
        public string Email { get; set; }
        public string Observacao { get; set; }
        
        public string ObjetoDescricao { get; set; }
        public string ObjetoSerial { get; set; }
        public string ObjetoPlaca { get; set; }
        public string ObjetoChassi { get; set; }
        public string ObjetoModelo { get; set; }
        public string ObjetoMarca { get; set; }
        public string ObjetoRenavam { get; set; }
        public string ObjetoCor { get; set; }
        public int ObjetoAnoFabricacao { get; set; }
        public string Defeito { get; set; }
        public string Diagnostico { get; set; }
        /// <summary>
        /// Value type, so it always holds some date, even when the caller had none to give.
        /// </summary>
        public DateTime DataGarantia { get; set; }

        public long MovimentacaoNumero { get; set; }
        public DateTime MovimentacaoDataEmissao { get; set; }
        public decimal MovimentacaoTotal { get; set; }
        public string MovimentacaoChaveAcesso { get; set; }
        public string MovimentacaoNomeTecnicoResponsavel { get; set; }
        public string MovimentacaoNomeVendedorResponsavel { get; set; }
        public string MovimentacaoDescricaoPrioridade { get; set; }
        public decimal MovimentacaoTotalPesoBruto { get; set; }
        public decimal MovimentacaoTotalPesoLiquido { get; set; }
        public string ObjetoCilindrada { get; set; }
        public string ObjetoPotencia { get; set; }
        public string ObjetoMotor { get; set; }
        public string ObjetoSegmento { get; set; }
        
        /// <summary>
        /// Text form of this record is the customer name, unlike the item variant, which returns
        /// the item description.
        /// </summary>
        public string ToText { get { return Nome; } }

        /// <summary>
        /// Both properties read the clock on each access and return the full DateTime, so values
        /// read moments apart differ.
        /// </summary>
        public DateTime DataImpressao { get { return DateTime.Now; } }
        public DateTime HoraImpressao { get { return DateTime.Now; } }
    }
}
