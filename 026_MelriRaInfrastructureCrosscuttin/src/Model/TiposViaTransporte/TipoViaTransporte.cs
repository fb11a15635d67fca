using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// The international transport route of an import (tpViaTransp of the import declaration).
    /// </summary>
    public abstract class TipoViaTransporte : CodigoDescricao
    {
        protected TipoViaTransporte()
        {
        }

        protected TipoViaTransporte(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
