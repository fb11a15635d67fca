using System;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Text-entry dialog with a message, a titled field and flags for password, numeric, required,
    /// item-number and auto-size input.
    /// </summary>
    public class InformacaoTextoDialogoDataContext : InformacaoDialogoDataContextBase
    {
        /// <summary>
        /// Used by Criar. The instance only collects values for Build.
        /// </summary>
        protected InformacaoTextoDialogoDataContext() { }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="tituloCampo">Título do campo de texto.</param>
        /// <param name="func">Retorna uma operação asíncrona, especialmente utilizada em operações que requerem I/O.</param>
        /// <param name="icone">Ícone que será utilizado junto da mensagem exibida no diálogo</param>
        /// <param name="senha">Marca se o campo será uma senha</param>
        /// <param name="numerico">Marca se o campo será numérico</param>
        /// <param name="preechimentoObrigatorio">Marca se o preenchimento do campo é obrigatório</param>
        /// <param name="numeroItemPedidoCompra">Marca se o campo será o número do item do pedido de compra</param>
        /// <param name="informacaoCarregarNoCampo">Informação a ser carregada no campo</param>
        /// <param name="autoSize">Redimenciona Automaticamente o campo</param>
        protected InformacaoTextoDialogoDataContext(string mensagem, string tituloCampo, Func<IDialogo, Task<bool>> func, IIcone icone, bool senha, bool numerico, bool preechimentoObrigatorio, string informacaoCarregarNoCampo, bool numeroItemPedidoCompra, bool autoSize)
            : base(mensagem, tituloCampo, func, icone)
        {
            Senha = senha;
            Numerico = numerico;
            PreechimentoObrigatorio = preechimentoObrigatorio;
            // The preloaded text goes into InformacaoCampo, the value the field edits.
            // InformacaoCarregarNoCampo stays unset on the built instance.
            InformacaoCampo = informacaoCarregarNoCampo;
            NumeroItemPedidoCompra = numeroItemPedidoCompra;
            AutoSize = autoSize;
        }

        public bool Numerico
        {
            get { return GetProperty(() => Numerico); }
            set { SetProperty(() => Numerico, value); }
        }

        public bool NumeroItemPedidoCompra
        {
            get { return GetProperty(() => NumeroItemPedidoCompra); }
            set { SetProperty(() => NumeroItemPedidoCompra, value); }
        }

        public bool Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }

        public bool AutoSize
        {
            get { return GetProperty(() => AutoSize); }
            set { SetProperty(() => AutoSize, value); }
        }

        public bool PreechimentoObrigatorio
        {
            get { return GetProperty(() => PreechimentoObrigatorio); }
            set { SetProperty(() => PreechimentoObrigatorio, value); }
        }

        public string InformacaoCarregarNoCampo
        {
            get { return GetProperty(() => InformacaoCarregarNoCampo); }
            set { SetProperty(() => InformacaoCarregarNoCampo, value); }
        }

        #region Diálogo simples Build       

        /// <summary>
        /// Retorna uma instância de InformacaoTextoDialogoDataContext.
        /// </summary>
        public static InformacaoTextoDialogoDataContext Criar()
        {
            return new InformacaoTextoDialogoDataContext();
        }

        /// <param name="tituloCampo">
        /// Título do campo de texto.
        /// </param>
        public InformacaoTextoDialogoDataContext ComTituloCampo(string tituloCampo)
        {
            // This sets the base property, and Build reads it back into the new instance.
            TituloCampo = tituloCampo;
            return this;
        }

        /// <param name="mensagem">
        /// Mensagem a ser exibida no diálogo.
        /// </param>
        public InformacaoTextoDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        /// <param name="func">
        /// Retorna uma operação asíncrona, especialmente utilizada em operações que requerem I/O.
        /// </param>
        public InformacaoTextoDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        /// <param name="icone">
        /// Retorna ou altera um icone que será utilizado neste diálogo.
        /// </param>
        public InformacaoTextoDialogoDataContext ComIcone(IIcone icone)
        {
            // A null icon falls back to Icones.Informacao. If ComIcone is never called, Icone
            // stays as the base left it.
            Icone = icone ?? new Icones.Informacao();
            return this;
        }
       
        public InformacaoTextoDialogoDataContext ComSenha(bool senha)
        {
            Senha = senha;
            return this;
        }

        public InformacaoTextoDialogoDataContext ComAutoSize(bool autoSize)
        {
            AutoSize = autoSize;
            return this;
        }

        public InformacaoTextoDialogoDataContext ComNumerico(bool numerico)
        {
            Numerico = numerico;
            return this;
        }

        public InformacaoTextoDialogoDataContext ComNumeroItemPedidoCompra(bool numeroItemPedidoCompra)
        {
            NumeroItemPedidoCompra = numeroItemPedidoCompra;
            return this;
        }

        public InformacaoTextoDialogoDataContext ComPreechimentoObrigatorio(bool preechimentoObrigatorio)
        {
            PreechimentoObrigatorio = preechimentoObrigatorio;
            return this;
        }

        /// <summary>
        /// The value is held here only until Build passes it to the constructor, which loads it
        /// into InformacaoCampo.
        /// </summary>
        public InformacaoTextoDialogoDataContext ComInformacaoCarregarNoCampo(string informacaoCarregarNoCampo)
        {
            InformacaoCarregarNoCampo = informacaoCarregarNoCampo;
            return this;
        }

        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public InformacaoTextoDialogoDataContext Build()
        {
            // The constructor takes informacaoCarregarNoCampo before numeroItemPedidoCompra. Six
            // arguments are positional booleans, so a reordering compiles and silently swaps
            // flags.
            return new InformacaoTextoDialogoDataContext(Mensagem, TituloCampo, Func, Icone, Senha, Numerico, PreechimentoObrigatorio, InformacaoCarregarNoCampo, NumeroItemPedidoCompra, AutoSize);
        }
        #endregion
    }
}
