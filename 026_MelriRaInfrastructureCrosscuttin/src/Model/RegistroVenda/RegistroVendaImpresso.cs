/*
 * Carries the data of a printed sale record: the issuer and customer details, the issue date, the
 * money amounts, an observation, and sequences of ItemRegistroVendaImpresso and
 * ItemPagamentoRegistroVendaImpresso lines. None of the amounts are computed here, and each one is
 * stored exactly as supplied. An instance can be filled through the twenty-parameter constructor
 * or through Criar, a chain of Com methods and a final Build that copies the values into a new
 * object.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda
{
    public class RegistroVendaImpresso
    {
        #region Construtors

        public RegistroVendaImpresso()
        {

        }

        /// <summary>
        /// The argument order has to be kept exactly, because several decimal parameters sit side
        /// by side and a swap still compiles. The cnpjEmpresa value goes into DocumentoEmpresa.
        /// TotalRecebido and IsClienteConsumidor are not parameters, so they stay 0 and false here.
        /// </summary>
        public RegistroVendaImpresso(long numero,bool cancelado,string nomeEmpresa
            ,string cnpjEmpresa,DateTime dataEmissao,string enderecoEmpresa,
            string telefoneEmpresa,string nomeCliente,string documentoCliente,
            string enderecoCliente,string telefoneCliente,decimal desconto,
            decimal acrescimo,decimal total,decimal troco,string observacao,
            decimal subTotal,IEnumerable<ItemRegistroVendaImpresso> itens,
            IEnumerable<ItemPagamentoRegistroVendaImpresso> pagamentos, decimal frete)
        {
            this.Numero = numero;
            this.Cancelado = cancelado;
            this.NomeEmpresa = nomeEmpresa;
            this.DocumentoEmpresa = cnpjEmpresa;
            this.DataEmissao = dataEmissao;
            this.EnderecoEmpresa = enderecoEmpresa;
            this.TelefoneEmpresa = telefoneEmpresa;
            this.NomeCliente = nomeCliente;
            this.DocumentoCliente = documentoCliente;
            this.EnderecoCliente = enderecoCliente;
            this.TelefoneCliente = telefoneCliente;
            this.Desconto = desconto;
            this.Acrescimo = acrescimo;
            this.Total = total;
            this.Troco = troco;
            this.Observacao = observacao;
            this.SubTotal = subTotal;
            // The sequence references are stored without copying. If a deferred LINQ query is
            // passed, it runs again every time the property is enumerated.
            this.Itens = itens;
            this.Pagamentos = pagamentos;
            this.Frete = frete;
        }
        #endregion

        #region Builder

        /// <summary>
        /// Starts a fluent chain. Each Com method changes this same object and returns it, and the
        /// last call for a property wins.
        /// </summary>
        public static RegistroVendaImpresso Criar()
        {
            return new RegistroVendaImpresso();
        }

        /// <summary>
        /// Numero is a long here, whereas the item lines use an int.
        /// </summary>
        public virtual RegistroVendaImpresso ComNumero(long numero)
        {
            this.Numero = numero;
            return this;
        }

        public virtual RegistroVendaImpresso ComCancelado(bool cancelado)
        {
            this.Cancelado = cancelado;
            return this;
        }

        public virtual RegistroVendaImpresso ComNomeEmpresa(string nomeEmpresa)
        {
            this.NomeEmpresa = nomeEmpresa;
            return this;
        }

        public virtual RegistroVendaImpresso ComDocumentoEmpresa(string documentoEmpresa)
        {
            this.DocumentoEmpresa = documentoEmpresa;
            return this;
        }

        public virtual RegistroVendaImpresso ComDataEmissao(DateTime dataEmissao)
        {
            this.DataEmissao = dataEmissao;
            return this;
        }

        public virtual RegistroVendaImpresso ComEnderecoEmpresa(string enderecoEmpresa)
        {
            this.EnderecoEmpresa = enderecoEmpresa;
            return this;
        }

        public virtual RegistroVendaImpresso ComTelefoneEmpresa(string telefoneEmpresa)
        {
            this.TelefoneEmpresa = telefoneEmpresa;
            return this;
        }

        public virtual RegistroVendaImpresso ComNomeCliente(string nomeCliente)
        {
            this.NomeCliente = nomeCliente;
            return this;
        }

        public virtual RegistroVendaImpresso ComDocumentoCliente(string documentoCliente)
        {
            this.DocumentoCliente = documentoCliente;
            return this;
        }

        public virtual RegistroVendaImpresso ComEnderecoCliente(string enderecoCliente)
        {
            this.EnderecoCliente = enderecoCliente;
            return this;
        }

        public virtual RegistroVendaImpresso ComTelefoneCliente(string telefoneCliente)
        {
            this.TelefoneCliente = telefoneCliente;
            return this;
        }

        public virtual RegistroVendaImpresso ComDesconto(decimal desconto)
        {
            this.Desconto = desconto;
            return this;
        }

        public virtual RegistroVendaImpresso ComAcrescimo(decimal acrescimo)
        {
            this.Acrescimo = acrescimo;
            return this;
        }

        public virtual RegistroVendaImpresso ComTotal(decimal total)
        {
            this.Total = total;
            return this;
        }

        /// <summary>
        /// TotalRecebido has a Com method but no constructor parameter, so Build copies it through
        /// the initializer.
        /// </summary>
        public virtual RegistroVendaImpresso ComTotalRecebido(decimal totalRecebido)
        {
            this.TotalRecebido = totalRecebido;
            return this;
        }

        /// <summary>
        /// Troco is stored as given and is not computed from TotalRecebido and Total. For example,
        /// 50.00 received on 42.50 shows 7.50 only if the caller passes 7.50.
        /// </summary>
        public virtual RegistroVendaImpresso ComTroco(decimal troco)
        {
            this.Troco = troco;
            return this;
        }

        public virtual RegistroVendaImpresso ComSubTotal(decimal subTotal)
        {
            this.SubTotal = subTotal;
            return this;
        }

        public virtual RegistroVendaImpresso ComObservacao(string observacao)
        {
            this.Observacao = observacao;
            return this;
        }

        public virtual RegistroVendaImpresso ComItens(IEnumerable<ItemRegistroVendaImpresso> itens)
        {
            this.Itens = itens;
            return this;
        }

        public virtual RegistroVendaImpresso ComPagamentos(IEnumerable<ItemPagamentoRegistroVendaImpresso> pagamentos)
        {
            this.Pagamentos = pagamentos;
            return this;
        }

        public virtual RegistroVendaImpresso ComFrete(decimal frete)
        {
            this.Frete = frete;
            return this;
        }

        /// <summary>
        /// Builds a new instance from all twenty-two properties: twenty go through the constructor
        /// and two through the initializer. IsClienteConsumidor has no Com method, so it has to be
        /// assigned directly before Build to be carried over. The result shares the same Itens and
        /// Pagamentos references as this object.
        /// </summary>
        public virtual RegistroVendaImpresso Build()
        {
            return new RegistroVendaImpresso(Numero,Cancelado,NomeEmpresa,DocumentoEmpresa,DataEmissao,EnderecoEmpresa,TelefoneEmpresa,NomeCliente,DocumentoCliente,EnderecoCliente,TelefoneCliente,Desconto,Acrescimo,Total,Troco,Observacao,SubTotal,Itens,Pagamentos,Frete)
                { TotalRecebido = TotalRecebido, IsClienteConsumidor = IsClienteConsumidor };
        }

        #endregion

        public virtual long Numero { get; set; }
        public virtual bool Cancelado { get; set; }
        public virtual string NomeEmpresa { get; set; }
        public virtual string DocumentoEmpresa { get; set; }
        public virtual DateTime DataEmissao { get; set; }
        public virtual string EnderecoEmpresa { get; set; }
        public virtual string TelefoneEmpresa { get; set; }
        public virtual string NomeCliente { get; set; }
        public virtual string DocumentoCliente { get; set; }
        public virtual string EnderecoCliente { get; set; }
        public virtual string TelefoneCliente { get; set; }
        public virtual decimal Desconto { get; set; }
        public virtual decimal Acrescimo { get; set; }
        public virtual decimal Total { get; set; }
        public virtual decimal Troco { get; set; }
        public virtual decimal SubTotal { get; set; }
        public virtual string Observacao { get; set; }
        public virtual IEnumerable<ItemRegistroVendaImpresso> Itens { get; set; }
        public virtual IEnumerable<ItemPagamentoRegistroVendaImpresso> Pagamentos { get; set; }
        public virtual decimal Frete { get; set; }
        public virtual decimal TotalRecebido { get; set; }
        /// <summary>
        /// A sale to the final consumer: its receipt prints no customer address.
        /// </summary>
        public virtual bool IsClienteConsumidor { get; set; }
    }
}
