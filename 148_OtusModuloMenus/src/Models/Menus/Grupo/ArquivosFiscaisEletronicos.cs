/*
 * Group for fiscal and accounting menus, shown as "Fiscal/Contábil", whose colour object is built
 * from the given colour code.
 */
namespace Otus.Modulo.Menus.Models.Menus.Grupo
{
    using Infraestrutura.Models.Cores;

    public class ArquivosFiscaisEletronicos : GrupoBase
    {
        #region Construtores

        public ArquivosFiscaisEletronicos(string codigoCor)
        {
            Cor = new CorArquivosFiscaisEletronicos(codigoCor);
        }

        #endregion

        #region Propriedades

        public override string Descricao => "Fiscal/Contábil";

        #endregion
    }
}
