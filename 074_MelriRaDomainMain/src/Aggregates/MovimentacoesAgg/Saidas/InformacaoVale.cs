
/*
 * Holds a code, a description, an amount and an amount paid for a vale, and offers two ways to
 * create one: the four-argument constructor, or Init followed by chained Com calls and Build. Init
 * returns a blank instance made by the private constructor, each Com method writes one property on
 * that same instance and returns it, and Build copies the four current values into a separate new
 * instance. The property setters are protected, so code outside the class hierarchy changes values
 * only through the Com methods.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class InformacaoVale
    {
        int _codigo;
        string _descricao;
        decimal _valor;
        decimal _valorPago;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        InformacaoVale()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public InformacaoVale(int codigo, string descricao, decimal valor, decimal valorPago)
        {
            // Values go through the virtual properties rather than the fields, so a subclass that
            // overrides a setter also takes part in construction.
            Codigo = codigo;
            Descricao = descricao;
            Valor = valor;
            ValorPago = valorPago;
        }

        public virtual int Codigo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _codigo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _codigo = value; }
        }

        public virtual string Descricao
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _descricao; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _descricao = value; }
        }

        public virtual decimal Valor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _valor; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _valor = value; }
        }

        public virtual decimal ValorPago
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _valorPago; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { _valorPago = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static InformacaoVale Init()
        {
            // The new instance starts with Codigo 0, Descricao null, and Valor and ValorPago both
            // 0 until the Com methods fill them.
            return new InformacaoVale();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoVale ComCodigo(int codigo)
        {
            // Changes this instance in place; calling it on an object obtained from Build also
            // changes that object.
            Codigo = codigo;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoVale ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoVale ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoVale ComValorPago(decimal valorPago)
        {
            ValorPago = valorPago;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoVale Build()
        {
            // Later Com calls on the builder instance do not affect the returned copy. For
            // example, Init().ComValor(10).Build() yields Valor 10, and a following ComValor(20)
            // on the builder leaves that copy at 10.
            return new InformacaoVale(this.Codigo, this.Descricao, this.Valor, this.ValorPago);
        }
    }
}
