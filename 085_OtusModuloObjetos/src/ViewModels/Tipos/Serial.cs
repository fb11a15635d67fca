/*
 * Object type with code 1, picked when the DTO has a Serial.
 */
namespace Otus.Modulo.Objetos.ViewModels.Tipos
{
    public class Serial : Tipo
    {
        public override int Codigo => 1;

        public override string Descricao => "Serial";
    }
}
