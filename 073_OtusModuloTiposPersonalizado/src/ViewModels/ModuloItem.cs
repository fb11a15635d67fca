/*
 * Immutable pair of a code and a text used as a combo-box item, built either from explicit values
 * or from a Modulo, whose DescricaoDetalhada becomes the text.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class ModuloItem
    {
        public ModuloItem(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public ModuloItem(MelriRa.Infrastructure.Crosscutting.Module.Modulo modulo)
        {
            Codigo = modulo.Codigo;
            Descricao = modulo.DescricaoDetalhada;
        }

        public int Codigo { get; }

        public string Descricao { get; }
    }
}
