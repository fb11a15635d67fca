/*
 * Builds a Comissao through a fluent builder. Each Setar method stores one value and returns the
 * same factory, so calls can be chained in any order; a repeated call overwrites the earlier
 * value. Criar then reads the stored values once and picks one of two concrete commission types
 * from tipoComissao. Fields that are never set keep their defaults (0, null, false or a default
 * ObjectId) and are passed on as they are.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
    using MongoDB.Bson;

    public class ComissaoFactory : FactoryEntityBase<ComissaoFactory>
    {
        /// <summary>
        /// Each field below keeps its value after Criar, so reusing one factory instance carries
        /// earlier settings into the next commission.
        /// </summary>
        private decimal baseCalculo;
        private decimal percentual;
        private PessoaHistorico colaborador;
        private SituacaoComissao situacao;
        /// <summary>
        /// Only the ComissaoTotalMovimentacao branch of Criar reads this field; the other branch
        /// reads receberReferencia.
        /// </summary>
        private ObjectId movimentacaoReferencia;
        private ObjectId receberReferencia;
        private TipoComissao tipoComissao;
        private PessoaHistorico pessoa;
        /// <summary>
        /// Only the ComissaoParcelaRecebida branch reads documento, while only the
        /// ComissaoTotalMovimentacao branch reads numeroNotaFiscal.
        /// </summary>
        private string documento;
        private PessoaHistorico empresa;
        private long numeroNotaFiscal;
        private bool abatimentoComissao;

        public virtual ComissaoFactory SetarBaseCalculo(decimal baseCalculo)
        {
            this.baseCalculo = baseCalculo;
            return this;
        }

        public virtual ComissaoFactory SetarPercentual(decimal percentual)
        {
            this.percentual = percentual;
            return this;
        }

        public virtual ComissaoFactory SetarColaborador(PessoaHistorico colaborador)
        {
            this.colaborador = colaborador;
            return this;
        }

        public virtual ComissaoFactory SetarSituacao(SituacaoComissao situacao)
        {
            this.situacao = situacao;
            return this;
        }

        public virtual ComissaoFactory SetarMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            this.movimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        public virtual ComissaoFactory SetarReceberReferencia(ObjectId receberReferencia)
        {
            this.receberReferencia = receberReferencia;
            return this;
        }

        public virtual ComissaoFactory SetarTipoComissao(TipoComissao tipoComissao)
        {
            this.tipoComissao = tipoComissao;
            return this;
        }

        public virtual ComissaoFactory SetarPessoa(PessoaHistorico pessoa)
        {
            this.pessoa = pessoa;
            return this;
        }

        public virtual ComissaoFactory SetarDocumento(string documento)
        {
            this.documento = documento;
            return this;
        }

        public virtual ComissaoFactory SetarEmpresa(PessoaHistorico empresa)
        {
            this.empresa = empresa;
            return this;
        }

        public virtual ComissaoFactory SetarNumeroNotaFiscal(long numeroNotaFiscal)
        {
            this.numeroNotaFiscal = numeroNotaFiscal;
            return this;
        }

        public virtual ComissaoFactory SetarAbatimentoComissao(bool abatimentoComissao)
        {
            this.abatimentoComissao = abatimentoComissao;
            return this;
        }

        /// <summary>
        /// Ativo, Versao and Id are not declared in this class, so they come from FactoryEntityBase
        /// and are passed to both constructors.
        /// </summary>
        public virtual Comissao Criar()
        {
            // When HelperObject.Is<TotalVenda> holds for tipoComissao, a commission over the whole
            // movement is built from the invoice number and the movement reference. Any other
            // commission type falls through to the received-installment form.
            if (HelperObject.Is<TotalVenda>(tipoComissao))
            {
                return new ComissaoTotalMovimentacao(
                    numeroNotaFiscal,
                    empresa,
                    movimentacaoReferencia,
                    colaborador,
                    baseCalculo,
                    percentual,
                    situacao,
                    pessoa,
                    abatimentoComissao,
                    Ativo,
                    Versao,
                    Id);
            }
            else
            {
                // This branch ignores numeroNotaFiscal and movimentacaoReferencia, even if they
                // were set.
                return new ComissaoParcelaRecebida(
                    documento,
                    empresa,
                    receberReferencia,
                    colaborador,
                    baseCalculo,
                    percentual,
                    situacao,
                    pessoa,
                    abatimentoComissao,
                    Ativo,
                    Versao,
                    Id);
            }
        }
    }
}
