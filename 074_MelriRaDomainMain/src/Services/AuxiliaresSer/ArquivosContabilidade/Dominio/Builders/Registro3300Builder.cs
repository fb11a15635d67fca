/*
 * Builds the Registro3300 entries of an accounting export from a service invoice. It makes one
 * entry per installment of the invoice's payment/receipt, attaches each entry's Registro3310
 * cost-center split, and requests a Registro0220 for the installment's chart-of-accounts item. Get
 * the builder with Criar, give it an invoice through ComNotaFiscal, and only then call
 * CriarRegistro3300, because that method reads NotaFiscalServico without a null check.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Classe de construção do Registro 3300
    /// </summary>
    public partial class Registro3300Builder
    {
        /// <summary>
        /// Source invoice for every entry; on a builder obtained only from Criar it stays null
        /// until ComNotaFiscal sets it.
        /// </summary>
        public virtual NotaFiscalServico NotaFiscalServico { get; protected set; }

        #region [ MÉTODOS CONSTRUTORES ]

        /// <summary>
        /// Construtor que impede de ser usado com 'new' por parte do cliente
        /// </summary>
        private Registro3300Builder()
        {
            PrepararCopiaSeguranca();
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="notafiscalservico"></param>
        private Registro3300Builder(NotaFiscalServico notafiscalservico)
            : this()
        {
            NotaFiscalServico = notafiscalservico;
        }

        #endregion [ MÉTODOS CONSTRUTORES ]

        #region [ MÉTODOS DE CONSTRUÇÃO ]

        /// <summary>
        /// Efetua a construção de um novo Builder criando apenas uma cópia caso estável
        /// </summary>
        /// <returns></returns>
        protected virtual Registro3300Builder Build()
        {
            // Returns a fresh builder holding the same invoice reference, so the fluent chain
            // continues on a new instance.
            return new Registro3300Builder(NotaFiscalServico);
        }

        #endregion [ MÉTODOS DE CONSTRUÇÃO ]

        #region [ CRIAÇÃO ]

        /// <summary>
        /// Define a criação de uma nova instância
        /// </summary>
        /// <returns></returns>
        public static Registro3300Builder Criar()
        {
            return new Registro3300Builder();
        }

        /// <summary>
        /// Define a Nota Fiscal de Serviço
        /// </summary>
        /// <param name="notafiscalservico"></param>
        /// <returns></returns>
        public virtual Registro3300Builder ComNotaFiscal(NotaFiscalServico notafiscalservico)
        {
            // The invoice is set on this instance as well as on the builder that Build returns, so
            // both see it.
            NotaFiscalServico = notafiscalservico;

            return (Registro3300Builder)Build();
        }

        #endregion [ CRIAÇÃO ]

        #region [ Registro 3300]

        public virtual IEnumerable<Registro3300> CriarRegistro3300()
        {
            var listaRegistro3300 = new List<Registro3300>();

            // One Registro3300 per installment: two installments of 100 and 50 give two entries
            // valued 100 and 50, and no installments give an empty list.
            foreach (var parcela in NotaFiscalServico.PagamentoRecebimento.Parcelas)
            {
                // The installment is fetched again by Id. Its account supplies the credit code and
                // it feeds the 3310 builder, while the history code and description come from the
                // invoice's own installment.
                var parcelaRecebimento = ArquivoDominioBuilder
                    .GetInstance()
                    .ActionObterParcelaRecebimentoPorId(parcela.Id);

                // Only the credit side is filled; debit account, user and branch are left null.
                listaRegistro3300.Add(Registro3300.Criar()
                    .ComDataLancamento(NotaFiscalServico.DataHoraEmissao)
                    .ComContaContabilCredito(parcelaRecebimento.PlanoConta.CodigoContabil)
                    .ComContaContabilDebito(null)
                    .ComValorLancamento(parcela.Valor)
                    .ComCodigoHistoricoContabil(parcela.PlanoConta.CodigoHistoricoContabil)
                    .ComDescricaoHistoricoContabil(parcela.PlanoConta.DescricaoHistoricoContabil)
                    .ComUsuario(null)
                    .ComCodigoFilial(null)
                    .ComRegistro3310(Registro3310Builder.Criar()
                        .ComParcela(parcelaRecebimento)
                        .CriarRegistro3310()));

                // The result is not kept in the returned list, so this call runs only for what
                // AdicionarRegistro0220 itself does. It runs once per installment, even when
                // installments share an account.
                Registro0220Builder.Criar()
                    .ComPlanoConta(parcela.PlanoConta)
                    .AdicionarRegistro0220();
            }

            return listaRegistro3300;
        }

        #endregion
    }



}
