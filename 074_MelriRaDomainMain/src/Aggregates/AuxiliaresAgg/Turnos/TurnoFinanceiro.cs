/*
 * Holds a financial entry of a shift (due date, document, order and payment kind) on top of
 * TurnoLancamento. Atualizar copies an installment's data over the entry, and
 * DescricaoEspeciePagamento builds the text shown for its payment kind.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoFinanceiro : TurnoLancamento
    {
        public virtual DateTime Vencimento { get; protected set; }
        public virtual string Documento { get; protected set; }
        public virtual int Ordem { get; protected set; }
        public virtual EspeciePagamento EspeciePagamento { get; protected set; }

        public virtual string DescricaoEspeciePagamento
        {
            get
            {
                // Card kinds show their description plus "Crédito" or "Débito", chosen from
                // TipoCartao. Any other kind shows its own description, except code 29, which
                // shows "Prazo". Example: a debit card kind described as "Cartão" gives "Cartão
                // Débito".
                return this.EspeciePagamento.Is<EspeciePagamentoCartao>()
                           ? this.EspeciePagamento.Descricao + " " +
                             (this.EspeciePagamento.To<EspeciePagamentoCartao>().TipoCartao ==
                              MelriRa.Infrastructure.Crosscutting.Enum.TipoCartao.Credito
                                  ? "Crédito"
                                  : "Débito")
                           : this.EspeciePagamento.Codigo != 29
                                 ? this.EspeciePagamento.Descricao
                                 : "Prazo";
            }
        }

        public virtual void Atualizar(MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Parcela parcela, UsuarioBase usuario)
        {
            this.Valor = parcela.Valor;
            // The note is appended rather than replaced, so each update adds one more change note
            // (local time and the user's name) after the earlier text.
            this.Observacao = this.Observacao + string.Format(" - Alteração efetuada em {0} por {1}", DateTime.Now,
                               usuario.Nome);
            this.Ativo = parcela.Ativo;
            this.Documento = parcela.Documento;
            this.Ordem = parcela.Ordem;
            this.EspeciePagamento = parcela.EspeciePagamento;
            this.Vencimento = parcela.Vencimento;
        }

        public TurnoFinanceiro()
        {
            this.OnConstructor();
        }
    }
}
