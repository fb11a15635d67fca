/*
 * Label data that carries only a label count and no fields of its own.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class DadoBranco : DadoBase
    {
        public DadoBranco(int quantidadeEtiquetas)
            : base(quantidadeEtiquetas)
        {
        }
    }
}
