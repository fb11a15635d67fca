/*
 * Interaction item for a CNPJ with a lookup command that passes the current number to a
 * caller-supplied action. Items are usually assembled with Criar, ComDescricao, ComValor and
 * ComAcao, then Build, because only the three-argument constructor creates ConsultarCnpjCommand.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoConsultaCnpjFocusable : ItemInteracaoBase<ItemInteracaoConsultaCnpjFocusable, Cnpj>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoConsultaCnpjFocusable()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoConsultaCnpjFocusable(string descricao, Cnpj valor, Action<string> acao) : base(descricao, valor ?? new Cnpj())
        {
            Acao = acao;
            // Enablement is checked through PodeConsultarCnpj, so the lookup stays disabled until
            // a number is present.
            ConsultarCnpjCommand = new DelegateCommand(ConsultarCnpj, PodeConsultarCnpj);
        }
        
        private void ConsultarCnpj()
        {
            // Acao is read when the command runs, so a later ComAcao or setter change takes effect
            // without rebuilding the command.
            Acao(Valor.Numero);
        }
        
        private bool PodeConsultarCnpj()
        {
            return Valor.IsNotNull() && !Valor.Numero.IsNullOrEmpty();
        }

        /// <summary>
        /// Ação do comando
        /// </summary>
        public ItemInteracaoConsultaCnpjFocusable ComAcao(Action<string> acao)
        {
            Acao = acao;
            return this;
        }

        /// <summary>
        /// Ação do comando
        /// </summary>
        public Action<string> Acao { get; set; }

        /// <summary>
        /// Comando do botão da lupa
        /// </summary>
        public ICommand ConsultarCnpjCommand { get; set; }

        /// <inheritdoc />
        public override ItemInteracaoConsultaCnpjFocusable Build()
        {
            // Overridden because the base Build passes only description and value; this keeps Acao
            // and yields an instance that has the command.
            return new ItemInteracaoConsultaCnpjFocusable(Descricao, Valor, Acao);
        }
        
        /// <inheritdoc />
        public override void Limpar()
        {
            Valor.Limpar();
        }
    }
}
