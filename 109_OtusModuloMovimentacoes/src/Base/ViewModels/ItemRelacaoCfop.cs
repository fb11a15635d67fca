/*
 * Holds one CFOP code as a bindable value for picking a CFOP, with an optional fiscal operation
 * attached afterwards only as a hint.
 */
using System.Linq.Expressions;
using System.Security.Cryptography;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItemRelacaoCfop : BindableBase
    {
        #region Construtores

        public ItemRelacaoCfop(int codigoCfop)
        {
            CodigoCfop = codigoCfop;
        }

        #endregion

        #region Propriedades

        public int CodigoCfop
        {
            // GetProperty and SetProperty take the property name from the lambda, so the setter
            // notifies bindings without a hand-written name string.
            get { return GetProperty(() => CodigoCfop); }
            set { SetProperty(() => CodigoCfop, value); }
        }

        /// <summary>
        /// Preenchido apenas para ajudar a escolher a CFOP
        /// </summary>
        public OperacaoFiscalDto OperacaoFiscalCorrespondente { get; set; }

        /// <summary>
        /// Returns the same instance so the call chains onto the constructor, as in new
        /// ItemRelacaoCfop(codigo).SetarOperacaoFiscalCorrespondente(operacao).
        /// </summary>
        public ItemRelacaoCfop SetarOperacaoFiscalCorrespondente(OperacaoFiscalDto operacaoFiscal)
        {
            OperacaoFiscalCorrespondente = operacaoFiscal;

            return this;
        }

        #endregion
    }
}
