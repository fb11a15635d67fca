/*
 * Typed Texto setting for the user code, paired with a fixed Portuguese label by its one-argument
 * constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class CodigoUsuario : Texto
    {
        public CodigoUsuario(string valor) : base(valor, "Código do usuário")
        {
        }

        public CodigoUsuario() 
        {
        }
    }
}
