/*
 * Pairs an ObjectId reference with a decimal amount and also acts as its own builder.
 * ComReferencia and ComValorEscriturar set the values on the current instance and return it. Build
 * then copies both values into a new object through the private constructor.
 */
using MongoDB.Bson;

public class EstoqueValorEscriturarInventario
{
    private ObjectId  _referencia;
    private decimal  _valorEscriturar;

    public EstoqueValorEscriturarInventario()
    { }

    private EstoqueValorEscriturarInventario(
        ObjectId referencia,
        decimal valorEscriturar)
    {
        Referencia = referencia;
        ValorEscriturar = valorEscriturar;
    }

    public virtual ObjectId Referencia
    {
        get { return _referencia; }
        protected set { _referencia = value; }
    }

    public virtual decimal ValorEscriturar
    {
        get { return _valorEscriturar; }
        protected set { _valorEscriturar = value; }
    }

    /// <summary>
    /// This returns a new empty instance rather than this one, so chaining continues on a separate
    /// object.
    /// </summary>
    public virtual EstoqueValorEscriturarInventario Criar()
    {
        return new EstoqueValorEscriturarInventario();
    }

    public virtual EstoqueValorEscriturarInventario ComReferencia(
        ObjectId referencia)
    {
        Referencia = referencia;

        return this;
    }

    public virtual EstoqueValorEscriturarInventario ComValorEscriturar(
        decimal valorEscriturar)
    {
        ValorEscriturar = valorEscriturar;

        return this;
    }

    /// <summary>
    /// The built object gets copies of the current values, so later Com calls on this instance do
    /// not change it.
    /// </summary>
    public virtual EstoqueValorEscriturarInventario Build()
    {
        return new EstoqueValorEscriturarInventario(
            Referencia,
            ValorEscriturar);
    }
}
