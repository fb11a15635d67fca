/*
 * Holds one product line of a printed sale record: its position, code, description, unit,
 * quantity, price, discount, surcharge and totals, a cancelled flag and an observation. Values are
 * stored exactly as given and nothing is computed from them. It can be filled through the
 * nine-argument constructor or through Criar, a chain of Com methods and Build. Every setter is
 * public, so the Com methods and direct assignment have the same effect.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda
{
    public class ItemRegistroVendaImpresso
    {
        #region Construtors

        public ItemRegistroVendaImpresso()
        {

        }

        /// <summary>
        /// Covers nine of the thirteen properties. Barras, Acrescimo, TotalBruto and Observacao are
        /// not set here, so they stay null or 0 until set through their Com methods or properties.
        /// </summary>
        public ItemRegistroVendaImpresso(int numero, string codigo, string descricao, decimal quantidade, decimal precoUnitario, decimal desconto, decimal total, bool cancelado, string unidadeMedida)
        {
            this.Numero = numero;
            this.Codigo = codigo;
            this.Descricao = descricao;
            this.Quantidade = quantidade;
            this.PrecoUnitario = precoUnitario;
            this.Desconto = desconto;
            this.Total = total;
            this.Cancelado = cancelado;
            this.UnidadeMedida = unidadeMedida;
        }
        #endregion

        #region Builder

        /// <summary>
        /// Starts a fluent chain. Each Com method changes this same object and returns it, so calls
        /// can be made in any order and the last one for a property wins.
        /// </summary>
        public static ItemRegistroVendaImpresso Criar()
        {
            return new ItemRegistroVendaImpresso();
        }

        public virtual ItemRegistroVendaImpresso ComNumero(int numero)
        {
            this.Numero = numero;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComUnidadeMedida(string unidadeMedida)
        {
            this.UnidadeMedida = unidadeMedida;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComPrecoUnitario(decimal precoUnitario)
        {
            this.PrecoUnitario = precoUnitario;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComDesconto(decimal desconto)
        {
            this.Desconto = desconto;
            return this;
        }

        /// <summary>
        /// Stores the total as given and does not derive it from the other fields. For example, 2 ×
        /// 5.00 with a 1.00 discount shows 9.00 only if the caller passes 9.00.
        /// </summary>
        public virtual ItemRegistroVendaImpresso ComTotal(decimal total)
        {
            this.Total = total;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComBarras(string barras)
        {
            this.Barras = barras;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComAcrescimo(decimal acrescimo)
        {
            this.Acrescimo = acrescimo;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComTotalBruto(decimal totalBruto)
        {
            this.TotalBruto = totalBruto;
            return this;
        }

        public virtual ItemRegistroVendaImpresso ComObservacao(string observacao)
        {
            this.Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Setting Cancelado leaves Quantidade, Total and the other amounts unchanged.
        /// </summary>
        public virtual ItemRegistroVendaImpresso ComCancelado(bool cancelado)
        {
            this.Cancelado = cancelado;
            return this;
        }

        /// <summary>
        /// Copies every property into a new instance: nine go through the constructor and the other
        /// four through the initializer. A property added later has to be included in one of these
        /// two places, or Build will drop it.
        /// </summary>
        public virtual ItemRegistroVendaImpresso Build()
        {
            return new ItemRegistroVendaImpresso(Numero,Codigo,Descricao,Quantidade, PrecoUnitario,Desconto,Total,Cancelado,UnidadeMedida)
                { Barras = Barras, Acrescimo = Acrescimo, TotalBruto = TotalBruto, Observacao = Observacao };
        }
       
        #endregion

        public virtual int Numero { get; set; }
        public virtual string Codigo { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string UnidadeMedida { get; set; }
        public virtual decimal Quantidade { get; set; }
        public virtual decimal PrecoUnitario { get; set; }
        public virtual decimal Desconto { get; set; }
        public virtual decimal Total { get; set; }
        public virtual bool Cancelado { get; set; }
        public virtual string Barras { get; set; }
        public virtual decimal Acrescimo { get; set; }
        public virtual decimal TotalBruto { get; set; }
        public virtual string Observacao { get; set; }
    }
}
