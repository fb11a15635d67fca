using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {
    }

    #region DadosVendasCartao

    /// <summary>
    ///     Estrutura para informação de vendas por administradoras do mesmo pertencentes ao estabelecimento
    ///     Registro:K238
    /// </summary>
    public struct DadosVendasCartao
    {
        /// <summary>
        /// Construtor da classe <see cref="DadosVendasCartao" />.
        /// </summary>
        public DadosVendasCartao(
            PessoaHistorico pessoa,
            ObjectId administradoraReferencia,
            decimal valorIss,
            decimal valorIcms,
            decimal valorOutros,
            Conta conta,
            ObjectId referencia) : this()
        {
            // The ": this()" initializer zeroes every auto-property backing field first, which a
            // struct constructor requires before the properties can be assigned.
            Pessoa = pessoa;
            AdministradoraReferencia = administradoraReferencia;
            ValorIss = valorIss;
            ValorIcms = valorIcms;
            ValorOutros = valorOutros;
            // The ledger account is stored as given, with no null check, and is the only value
            // besides Pessoa that can be null here.
            Conta = conta;
            Referencia = referencia;
        }

        /// <summary>
        ///     Registro K238
        ///     Pessoa vinculada às vendas em cartão.
        /// </summary>
        public PessoaHistorico Pessoa { get; set; }

        /// <summary>
        ///     Registro K238
        ///     Referência da administradora de cartão.
        /// </summary>
        public ObjectId AdministradoraReferencia { get; set; }

        /// <summary>
        ///     K238
        ///     Valor total do ICMS das vendas diárias efetuadas em cartão para prestação de serviços de execução de obras de
        ///     construção civil, obras hidráulicas e outras obras de engenharia.
        /// </summary>
        public decimal ValorIcms { get; set; }

        /// <summary>
        ///     Registro K238
        ///     Valor total do ISS das vendas diárias efetuadas em cartão para prestação de serviços de execução de obras de
        ///     construção civil, obras hidráulicas e outras obras de engenharia.
        /// </summary>
        public decimal ValorIss { get; set; }

        /// <summary>
        /// CampoV
        /// 05 VL_OUTROS N -
        /// Valor total das despesas de vendas diárias efetuadas em cartão para prestação de serviços de execução de obras de construção civil, 
        /// obras hidráulicas e outras obras de engenharia e que não devem compor a base de cálculo do ICMS.
        /// </summary>
        public decimal ValorOutros { get; set; }

        /// <summary>
        /// Campo 06. Código da conta de que trata o item 3.4.1 do Guia Prático da EFD-ICMS/IPI.
        /// </summary>
        public Conta Conta { get; set; }

        /// <summary>
        /// Referencia que contem a baixa do titulo a receber onde está a data de vencimento.
        /// </summary>
        public ObjectId Referencia { get; set; }

        /// <summary>
        ///     Factory para instanciar <see cref="DadosVendasCartao" />.
        /// </summary>
        public static DadosVendasCartao Criar()
        {
            // This yields the default struct: Pessoa and Conta are null, both ObjectId fields hold
            // ObjectId.Empty and all three amounts are zero, so callers must fill the values
            // through the With methods before use.
            return new DadosVendasCartao();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância.
        /// </summary>
        public DadosVendasCartao Build()
        {
            // Since this is a struct, the result is an independent copy of the seven values, but
            // Pessoa and Conta are reference types, so both copies share the same Pessoa and Conta
            // objects.
            return new DadosVendasCartao(Pessoa, AdministradoraReferencia, ValorIss, ValorIcms, ValorOutros, Conta, Referencia);
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "Pessoa"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComPessoa(PessoaHistorico pessoa)
        {
            // The With methods assign to this instance's field before copying, so the receiver is
            // changed too when called on a variable; on a readonly field, an rvalue or an
            // in-parameter the assignment goes to a temporary copy and only the returned value
            // carries the new Pessoa.
            Pessoa = pessoa;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de
        ///     "AdministradoraReferencia" definido.
        /// </summary>
        public DadosVendasCartao ComAdministradoraReferencia(ObjectId administradoraReferencia)
        {
            AdministradoraReferencia = administradoraReferencia;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "ValorIss"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComValorIss(decimal valorIss)
        {
            // ValorIss and ValorIcms are separate amounts and nothing here enforces a sign, a
            // range or any relation between them or with ValorOutros.
            ValorIss = valorIss;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "ValorIcms"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "ValorOutros"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComValorOutros(decimal valorOutros)
        {
            ValorOutros = valorOutros;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "Conta"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComConta(Conta conta)
        {
            // Like Pessoa, the account object is kept by reference, so changes made to it later
            // through any holder show in every copy.
            Conta = conta;
            return Build();
        }

        /// <summary>
        ///     Cria uma nova instância de <see cref="DadosVendasCartao" /> a partir desta instância com valor de "Referencia"
        ///     definido.
        /// </summary>
        public DadosVendasCartao ComReferencia(ObjectId referencia)
        {
            Referencia = referencia;
            return Build();
        }
    }

    #endregion
}
