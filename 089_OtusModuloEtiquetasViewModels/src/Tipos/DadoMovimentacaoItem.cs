/*
 * Data for labels printed from a movement item. The constructor copies customer, address, movement
 * and item values into plain properties that report bindings read, and DadoBase repeats this
 * object in DadosRelatorio once per label. Documento is the only value derived at construction;
 * ToText, DataImpressao and HoraImpressao are computed on each read. Because every list entry is
 * this same object, values set after the count is applied still appear on every label.
 */
using System;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class DadoMovimentacaoItem : DadoBase
    {
        /// <summary>
        /// Every value is a separate positional argument. Many neighbouring parameters share the
        /// type string or decimal, so two swapped arguments still compile; callers must keep this
        /// exact order.
        /// </summary>
        public DadoMovimentacaoItem(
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

            long movimentacaoNumero,
            DateTime movimentacaoDataEmissao,
            decimal movimentacaoTotal,
            string movimentacaoChaveAcesso,
            string movimentacaoNomeTecnicoResponsavel,
            string movimentacaoNomeVendedorResponsavel,
            string movimentacaoDescricaoPrioridade,
            decimal movimentacaoTotalPesoBruto,
            decimal movimentacaoTotalPesoLiquido,
            decimal movimentacaoItemQuantidade,
            string movimentacaoItemDescricao,
            string movimentacaoItemUnidade,
            decimal movimentacaoItemTotal,
            decimal movimentacaoItemTotalPesoLiquido,
            decimal movimentacaoItemTotalPesoBruto,
            string movimentacaoItemObservacao,
            string movimentacaoItemCodigoInterno,
            string movimentacaoItemCodigoBarras,
            string movimentacaoItemCodigoBarrasTributavel,
            string movimentacaoItemInformacaoEstoque
            )
            : base(quantidadeEtiquetas)
        {
            // Repeats the base constructor's assignment through the same setter. Every
            // DadosRelatorio entry is this object, so the fields assigned below show in all
            // entries whenever the list is filled.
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
            // CPF wins whenever it is non-empty. A null or empty CPF falls back to CNPJ, so with
            // both null, Documento is null.
            Documento = string.IsNullOrEmpty(documentoCpf) ? documentoCnpj : documentoCpf;
            Email = email;
            Observacao = observacao;
            
            // Movement totals and weights stay decimal and the issue date stays a DateTime; no
            // formatting is applied here.
            MovimentacaoNumero = movimentacaoNumero;
            MovimentacaoDataEmissao = movimentacaoDataEmissao;
            MovimentacaoTotal = movimentacaoTotal;
            MovimentacaoChaveAcesso = movimentacaoChaveAcesso;
            MovimentacaoNomeTecnicoResponsavel = movimentacaoNomeTecnicoResponsavel;
            MovimentacaoNomeVendedorResponsavel = movimentacaoNomeVendedorResponsavel;
            MovimentacaoDescricaoPrioridade = movimentacaoDescricaoPrioridade;
            MovimentacaoTotalPesoBruto = movimentacaoTotalPesoBruto;
            MovimentacaoTotalPesoLiquido = movimentacaoTotalPesoLiquido;
            // Item-level values kept apart from the movement-wide totals above; there is one
            // weight pair for the movement and another for the item.
            MovimentacaoItemQuantidade = movimentacaoItemQuantidade;
            MovimentacaoItemDescricao = movimentacaoItemDescricao;
            MovimentacaoItemUnidade = movimentacaoItemUnidade;
            MovimentacaoItemTotal = movimentacaoItemTotal;
            MovimentacaoItemTotalPesoLiquido = movimentacaoItemTotalPesoLiquido;
            MovimentacaoItemTotalPesoBruto = movimentacaoItemTotalPesoBruto;
            MovimentacaoItemObservacao = movimentacaoItemObservacao;
            MovimentacaoItemCodigoInterno = movimentacaoItemCodigoInterno;
            MovimentacaoItemCodigoBarras = movimentacaoItemCodigoBarras;
            MovimentacaoItemCodigoBarrasTributavel = movimentacaoItemCodigoBarrasTributavel;
            MovimentacaoItemInformacaoEstoque = movimentacaoItemInformacaoEstoque;
        }

        /// <summary>
        /// Nome can be set only here or in subclasses. Every other property has a public setter and
        /// may be overwritten after construction.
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
        /// Holds the value chosen in the constructor; assigning it later replaces that choice
        /// without looking at CPF or CNPJ.
        /// </summary>
        public string Documento { get; set; }
        public string Email { get; set; }
        public string Observacao { get; set; }

        public long MovimentacaoNumero { get; set; }
        public DateTime MovimentacaoDataEmissao { get; set; }
        public decimal MovimentacaoTotal { get; set; }
        public string MovimentacaoChaveAcesso { get; set; }
        public string MovimentacaoNomeTecnicoResponsavel { get; set; }
        public string MovimentacaoNomeVendedorResponsavel { get; set; }
        public string MovimentacaoDescricaoPrioridade { get; set; }
        public decimal MovimentacaoTotalPesoBruto { get; set; }
        public decimal MovimentacaoTotalPesoLiquido { get; set; }
        public decimal MovimentacaoItemQuantidade { get; set; }
        public string MovimentacaoItemDescricao { get; set; }
        public string MovimentacaoItemUnidade { get; set; }
        public decimal MovimentacaoItemTotal { get; set; }
        public decimal MovimentacaoItemTotalPesoLiquido { get; set; }
        public decimal MovimentacaoItemTotalPesoBruto { get; set; }
        public string MovimentacaoItemObservacao { get; set; }
        public string MovimentacaoItemCodigoInterno { get; set; }
        public string MovimentacaoItemCodigoBarras { get; set; }
        public string MovimentacaoItemCodigoBarrasTributavel { get; set; }
        public string MovimentacaoItemInformacaoEstoque { get; set; }

        /// <summary>
        /// Text form of this record, here the item description; the object variant returns Nome
        /// instead.
        /// </summary>
        public string ToText { get { return MovimentacaoItemDescricao; } }

        /// <summary>
        /// Both read the clock on every access, so they are not fixed at construction and two reads
        /// can differ. Each returns the full DateTime, date and time together.
        /// </summary>
        public DateTime DataImpressao { get { return DateTime.Now; } }
        public DateTime HoraImpressao { get { return DateTime.Now; } }
    }
}
