/*
 * Boolean server setting labelled for starting the service minimized, with value and parameterless
 * constructors.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class IniciarMinimizado : Configuracoes.Tipos.Boleano
    {
        public IniciarMinimizado(bool valor) : base(valor, "Iniciar o serviço minimizado")
        {
        }

        public IniciarMinimizado() : base()
        {
        }
    }
}
