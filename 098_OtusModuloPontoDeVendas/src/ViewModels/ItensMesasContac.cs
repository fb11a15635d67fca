/*
 * Small view-model types for mesa/conta credit lists. One is a selectable credit-reversal row
 * built through copy-on-write With* methods. Another is a plain credit row with a remove command.
 * The third is a selectable authorized-person entry.
 */
using DevExpress.Mvvm;
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemEstornarMesaContaCredito : BindableBase
    {
        /// <summary>
        /// Private so instances are created only through Criar and the With* methods.
        /// </summary>
        private ItemEstornarMesaContaCredito()
        {
        }

        private ItemEstornarMesaContaCredito(string id, string usuario, DateTime dataHora, decimal valor, string especie)
        {
            Id = id;
            Usuario = usuario;
            DataHora = dataHora;
            Valor = valor;
            Especie = especie;
        }

        public string Id { get; protected set; }

        public string Usuario { get; protected set; }

        public DateTime DataHora { get; protected set; }

        public decimal Valor { get; protected set; }

        public string Especie { get; protected set; }

        /// <summary>
        /// Bindable so the selection checkbox in the UI stays in sync.
        /// </summary>
        public Boolean Selecionado {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public static ItemEstornarMesaContaCredito Criar()
        {
            return new ItemEstornarMesaContaCredito();
        }

        public ItemEstornarMesaContaCredito ComId(string id)
        {
            // Each With* returns a new instance that copies the other four values and leaves the
            // original untouched. Selecionado is not copied, so the new instance starts
            // unselected. For example, Criar().ComId("1").ComValor(10m) yields Id "1", Valor 10
            // and defaults for the rest.
            return new ItemEstornarMesaContaCredito(id, Usuario, DataHora, Valor, Especie);
        }

        public ItemEstornarMesaContaCredito ComUsuario(string usuario)
        {
            return new ItemEstornarMesaContaCredito(Id, usuario, DataHora, Valor, Especie);
        }

        public ItemEstornarMesaContaCredito ComDataHora(DateTime dataHora)
        {
            return new ItemEstornarMesaContaCredito(Id, Usuario, dataHora, Valor, Especie);
        }

        public ItemEstornarMesaContaCredito ComValor(decimal valor)
        {
            return new ItemEstornarMesaContaCredito(Id, Usuario, DataHora, valor, Especie);
        }

        public ItemEstornarMesaContaCredito ComEspecie(string especie)
        {
            return new ItemEstornarMesaContaCredito(Id, Usuario, DataHora, Valor, especie);
        }
    }

    /// <summary>
    /// Not bindable; changes to its public setters do not notify the UI.
    /// </summary>
    public class ItemMesaContaCredito
    {
        public ItemMesaContaCredito(string especie, decimal valor, string referencia, Action<object> removerCommand)
        {
            Especie = especie;
            Valor = valor;
            Referencia = referencia;
            // Wraps the caller's action so the view can bind to it as a command. Whatever
            // parameter the view supplies is passed through as the object.
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public string Especie { get; set; }

        public decimal Valor { get; set; }

        public string Referencia { get; set; }

        public System.Windows.Input.ICommand RemoverCommand { get; set; }
    }

    public class ItemPessoaAutorizada : ItemCheckBox
    {
        private ItemPessoaAutorizada()
        {
        }

        private ItemPessoaAutorizada(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; protected set; }

        /// <summary>
        /// Returns an item with no name; ComNome must be used to set one.
        /// </summary>
        public static ItemPessoaAutorizada Criar()
        {
            return new ItemPessoaAutorizada();
        }

        public ItemPessoaAutorizada ComNome(string nome)
        {
            // Builds a fresh instance carrying only the name. Selecionado and Descricao from the
            // current instance are not carried over.
            return new ItemPessoaAutorizada(nome);
        }
    }
}
