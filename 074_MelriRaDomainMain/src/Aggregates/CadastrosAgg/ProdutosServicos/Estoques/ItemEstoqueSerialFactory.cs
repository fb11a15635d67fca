/*
 * Builds ItemEstoqueSerial objects fluently: SetarCodigo stores a code, then Criar passes that
 * code and the inherited Id to the constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class ItemEstoqueSerialFactory : EntityBaseFactory<ItemEstoqueSerialFactory>
    {

        #region Membros

        /// <summary>
        /// Stays null until SetarCodigo is called, and Criar passes it on unchecked.
        /// </summary>
        private string _codigo;

        #endregion

        #region Metodo

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueSerialFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueSerial Criar()
        {
            // Each call makes a new item, so repeated calls give items with the same code and Id.
            return new ItemEstoqueSerial(_codigo, Id);
        }

        #endregion

        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemEstoqueSerialFactory()
        {
        }

        #endregion

    }

}
