/*
 * Maps each installment of a nota fiscal's PagamentoRecebimento to a Registro1500 line with its
 * amount, due date and title number for the accounting file. The call order is Criar, then
 * ComNotaFiscal, then CriarRegistro1500. The note must be set before the last call, which reads it
 * without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Repositories;
using MelriRa.Infrastructure.Data.Core.Repositories.Filters;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1500Builder
    {
        #region Atributos

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion

        #region Construtor

        private Registro1500Builder()
        {
        }

        private Registro1500Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

        /// <summary>
        /// Copies the current note into a new builder. ComNotaFiscal has already changed this
        /// instance, so both builders end up with the same note.
        /// </summary>
        protected virtual Registro1500Builder Build() => new Registro1500Builder(this.NotaFiscal);

        #endregion

        #region Init

        public static Registro1500Builder Criar() => new Registro1500Builder();

        #endregion

        #region Apontadores

        public virtual Registro1500Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

        #endregion

        #region Metodos

        public virtual IEnumerable<Registro1500> CriarRegistro1500()
        {
            // Installments are projected one to one, so an empty installment list gives an empty
            // result. The projection is passed to ToListEmptyWhenNull before it is returned.
            return this.NotaFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Registro1500.Criar()
                .ComValor(parcela.Valor)
                .ComVencimento(((ParcelaPersistencia)parcela).Vencimento)
                .ComAliquotaCRF(0)
                .ComValorCRF(0)
                .ComValorIrrf(0)
                .ComValorIssRetido(0)
                .ComValorInssRetido(0)
                .ComValorFunrural(0)
                .ComValorPisRetido(0)
                .ComValorCofinsRetido(0)
                .ComValorCSOCRetido(0)
                .ComValorIrrfPessoaFisica(0)
                .ComNumeroTitulo(((ParcelaPersistencia)parcela).Documento)).ToListEmptyWhenNull();
        }

        #endregion
    }
}
